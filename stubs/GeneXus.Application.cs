/* Stands in for the GeneXus .NET runtime (GxClasses), namespace GeneXus.Application:
   the context that a procedure runs in, with its data stores and the web session. */
using System;
using System.Collections.Generic;
using System.Globalization;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Http;
namespace GeneXus.Application {
   public interface IGxContext
   {
      IGxDataStore GetDataStore( string id );

      IGxSession GetSession( );

      void SetDefaultTheme( string theme );

      void SetSubmitInitialConfig( IGxContext context );

      void CloseConnections( );

      void CommitDataStores( string callerName ,
                             IDataStoreProvider dataStoreProvider );

      LocalUtil localUtil { get; }

      short Gx_err { get; set; }
   }

   public class GxContext : IGxContext
   {
      public GxContext( )
      {
         localUtil = new LocalUtil();
         session = new GxWebSession();
      }

      /* Called by DataStoreUtil.LoadDataStores. */
      public void AddDataStore( IGxDataStore dataStore )
      {
         dataStores[dataStore.Id] = dataStore;
      }

      public IGxDataStore GetDataStore( string id )
      {
         return dataStores[id];
      }

      public IGxSession GetSession( )
      {
         return session;
      }

      /* The theme only styles the web pages, which are not here. */
      public void SetDefaultTheme( string theme )
      {
      }

      /* A procedure run by executeSubmit works for the same user as its caller. */
      public void SetSubmitInitialConfig( IGxContext context )
      {
         session = context.GetSession();
      }

      public void CloseConnections( )
      {
         foreach ( IGxDataStore dataStore in dataStores.Values )
         {
            dataStore.Close();
         }
      }

      public void CommitDataStores( string callerName ,
                                    IDataStoreProvider dataStoreProvider )
      {
         foreach ( IGxDataStore dataStore in dataStores.Values )
         {
            dataStore.Commit();
         }
      }

      public LocalUtil localUtil { get; }

      public short Gx_err { get; set; }

      private readonly Dictionary<string, IGxDataStore> dataStores = new Dictionary<string, IGxDataStore>(StringComparer.OrdinalIgnoreCase) ;
      private IGxSession session ;
   }

   public class LocalUtil
   {
      /* Date picture 2 is day/month/two-digit year; the only one the procedures use. */
      public string DToC( DateTime date ,
                          int pic ,
                          string separator )
      {
         if ( pic != 2 )
         {
            throw new NotSupportedException("Date picture " + pic);
         }
         return date.ToString("dd'" + separator + "'MM'" + separator + "'yy", CultureInfo.InvariantCulture);
      }
   }

}
