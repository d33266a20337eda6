/*
 * Calls the database stored procedure usp_calculo_tiempo_actividad through the Default data store
 * and commits the result. A caller creates the procedure with its context and calls execute, which
 * first runs initialize to build a provider for AFPrivado, which has no cursors, and one for
 * Default, whose only cursor is that bare procedure name with no parameters and no results.
 * executePrivate then runs and closes that cursor, commits every data store of the context and
 * ends in cleanup. executeSubmit instead runs a separate instance on the thread pool and returns
 * without waiting.
 */
using System;
using System.Threading;
using System.Xml.Serialization;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using GeneXus.Procedure;
using GeneXus.Resources;
using GeneXus.Utils;
using GeneXus.Http;
using GeneXus.Http.Client;
namespace GeneXus.Programs {
   public class prc_completardatos_actividades : GXProcedure
   {
      /// <summary>
      /// With no context given, the procedure makes and loads its own, so IsMain is true and
      /// cleanup closes those connections as their owner.
      /// </summary>
      public prc_completardatos_actividades( )
      {
         context = new GxContext( );
         DataStoreUtil.LoadDataStores( context);
         dsAFPrivado = context.GetDataStore("AFPrivado");
         dsDefault = context.GetDataStore("Default");
         IsMain = true;
         context.SetDefaultTheme("TemaAdminLTE");
      }

      /// <summary>
      /// The caller owns this context, so IsMain stays false and cleanup leaves its connections
      /// open; the caller closes them, as the tests' Dispose does.
      /// </summary>
      public prc_completardatos_actividades( IGxContext context )
      {
         this.context = context;
         IsMain = false;
         dsAFPrivado = context.GetDataStore("AFPrivado");
         dsDefault = context.GetDataStore("Default");
      }

      public void release( )
      {
      }

      /// <summary>
      /// initialize must come first, because it creates pr_default, which executePrivate uses right
      /// away.
      /// </summary>
      public void execute( )
      {
         initialize();
         executePrivate();
      }

      /// <summary>
      /// The queued instance comes from the parameterless constructor, so it has its own context
      /// and connections and is its own owner. SetSubmitInitialConfig carries over the caller's
      /// setup before initialize runs.
      /// </summary>
      public void executeSubmit( )
      {
         prc_completardatos_actividades objprc_completardatos_actividades;
         objprc_completardatos_actividades = new prc_completardatos_actividades();
         objprc_completardatos_actividades.context.SetSubmitInitialConfig(context);
         objprc_completardatos_actividades.initialize();
         ThreadPool.QueueUserWorkItem( PropagateCulture(new WaitCallback( executePrivateCatch )),objprc_completardatos_actividades);
      }

      /// <summary>
      /// Runs on a pool thread, so an exception is written to the event log before it is thrown
      /// again.
      /// </summary>
      private void executePrivateCatch( object stateInfo )
      {
         try
         {
            ((prc_completardatos_actividades)stateInfo).executePrivate();
         }
         catch ( Exception e )
         {
            GXUtil.SaveToEventLog("Design", e);
            throw e;
         }
      }

      /// <summary>
      /// Cursor 0 is P004I2. It is closed before the commit, and the commit is what lets other
      /// connections see the times the procedure wrote.
      /// </summary>
      void executePrivate( )
      {
         /* Using cursor P004I2 */
         pr_default.execute(0);
         pr_default.close(0);
         context.CommitDataStores("prc_completardatos_actividades",pr_default);
         cleanup();
      }

      /// <summary>
      /// Called at the end of every run, so a procedure that runs again needs initialize again.
      /// </summary>
      public override void cleanup( )
      {
         CloseOpenCursors();
         if ( IsMain )
         {
            context.CloseConnections();
         }
         exitApplication();
      }

      protected void CloseOpenCursors( )
      {
      }

      /// <summary>
      /// Each provider gets one result buffer per cursor: none for AFPrivado, and an empty one for
      /// P004I2, which returns nothing. Gx_err is reset to 0 for this run.
      /// </summary>
      public override void initialize( )
      {
         pr_afprivado = new DataStoreProvider(context, new prc_completardatos_actividades__afprivado(),
            new Object[][] {
            }
         );
         pr_default = new DataStoreProvider(context, new prc_completardatos_actividades__default(),
            new Object[][] {
                new Object[] {
               }
            }
         );
         /* GeneXus formulas. */
         context.Gx_err = 0;
      }

      private GeneXus.Data.IGxDataStore dsAFPrivado ;
      private GeneXus.Data.IGxDataStore dsDefault ;
      private IDataStoreProvider pr_default ;
      private IDataStoreProvider pr_afprivado ;
   }

   /// <summary>
   /// The AFPrivado helper defines no cursors, so its provider can run nothing.
   /// </summary>
   public class prc_completardatos_actividades__afprivado : DataStoreHelperBase, IDataStoreHelper
   {
      public ICursor[] getCursors( )
      {
         cursorDefinitions();
         return new Cursor[] {
       };
      }

      /// <summary>
      /// Static: the definitions are built once, at the first getCursors, and shared by every
      /// instance.
      /// </summary>
      private static CursorDef[] def;
      private void cursorDefinitions( )
      {
         if ( def == null )
         {
            def = new CursorDef[] {
             };
         }
      }

      public void getResults( int cursor ,
                              IFieldGetter rslt ,
                              Object[] buf )
      {
      }

      public void setParameters( int cursor ,
                                 IFieldSetter stmt ,
                                 Object[] parms )
      {
      }

      public string getDataStoreName( )
      {
         return "AFPRIVADO";
      }
   }

   public class prc_completardatos_actividades__default : DataStoreHelperBase, IDataStoreHelper
   {
      public ICursor[] getCursors( )
      {
         cursorDefinitions();
         return new Cursor[] {
          new ForEachCursor(def[0])
       };
      }

      /// <summary>
      /// Static: built once on the first getCursors and shared by every instance, so cursor index 0
      /// always means P004I2.
      /// </summary>
      private static CursorDef[] def;
      private void cursorDefinitions( )
      {
         if ( def == null )
         {
            Object[] prmP004I2;
            prmP004I2 = new Object[] {
            };
            // The statement is only the procedure's name and prmP004I2 is empty, so nothing is
            // bound and no fields are read.
            def = new CursorDef[] {
                new CursorDef("P004I2", "usp_calculo_tiempo_actividad", GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, prmP004I2, 0 )
             };
         }
      }

      /// <summary>
      /// Empty because P004I2 returns no fields.
      /// </summary>
      public void getResults( int cursor ,
                              IFieldGetter rslt ,
                              Object[] buf )
      {
      }

      /// <summary>
      /// Empty because P004I2 takes no parameters.
      /// </summary>
      public void setParameters( int cursor ,
                                 IFieldSetter stmt ,
                                 Object[] parms )
      {
      }
   }

}
