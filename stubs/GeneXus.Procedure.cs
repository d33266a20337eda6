/* Stands in for the GeneXus .NET runtime (GxClasses), namespace GeneXus.Procedure: the base of every procedure. */
using System.Globalization;
using System.Threading;
using GeneXus.Application;
namespace GeneXus.Procedure {
   public abstract class GXProcedure
   {
      public abstract void initialize( );

      public abstract void cleanup( );

      /* Ending the process is the host's part; the connections are closed by cleanup. */
      protected void exitApplication( )
      {
      }

      /* Runs the callback with the culture of the thread that queued it. */
      public static WaitCallback PropagateCulture( WaitCallback callback )
      {
         CultureInfo culture = CultureInfo.CurrentCulture;
         CultureInfo uiCulture = CultureInfo.CurrentUICulture;
         return state => {
            CultureInfo.CurrentCulture = culture;
            CultureInfo.CurrentUICulture = uiCulture;
            callback(state);
         };
      }

      protected IGxContext context ;
      protected bool IsMain ;
   }

}

namespace GeneXus.Resources {
   /* Named by the procedures' using directives only. */
}
