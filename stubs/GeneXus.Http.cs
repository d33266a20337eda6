/* Stands in for the GeneXus .NET runtime (GxClasses), namespace GeneXus.Http:
   the web session of the logged-in user, kept in memory. */
using System.Collections.Concurrent;
using System.Collections.Generic;
namespace GeneXus.Http {
   public interface IGxSession
   {
      void Set( string key ,
                string value );

      string Get( string key );
   }

   public class GxWebSession : IGxSession
   {
      public void Set( string key ,
                       string value )
      {
         values[key] = value;
      }

      /* A key never set gives "". */
      public string Get( string key )
      {
         return values.TryGetValue(key, out string value) ? value : "";
      }

      /* The keys set so far; the host reads the session through them. */
      public ICollection<string> Keys
      {
         get {
            return values.Keys;
         }

      }

      private readonly ConcurrentDictionary<string, string> values = new ConcurrentDictionary<string, string>() ;
   }

}

namespace GeneXus.Http.Client {
   /* Named by the procedures' using directives only. */
}
