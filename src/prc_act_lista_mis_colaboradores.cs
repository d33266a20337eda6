/*
 * Reads the collaborator codes linked to a given code. It runs a stored procedure through cursor
 * 0, which fills one-element buffers with a code and a JSON text. The JSON text has its
 * backslashes removed and is parsed into a string collection. That collection is returned to the
 * caller and also stored as JSON in the web session. The __default helper defines the cursor,
 * binds the two parameters in order, and maps the two result columns into the buffers that
 * initialize registers. For this reason initialize must run before executePrivate.
 */
using System;
using System.Data;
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
   public class prc_act_lista_mis_colaboradores : GXProcedure
   {
      public prc_act_lista_mis_colaboradores( )
      {
         context = new GxContext( );
         DataStoreUtil.LoadDataStores( context);
         // Both data stores are looked up by name from the context that was just loaded.
         dsAFPrivado = context.GetDataStore("AFPrivado");
         dsDefault = context.GetDataStore("Default");
         IsMain = true;
         context.SetDefaultTheme("TemaAdminLTE");
      }

      public prc_act_lista_mis_colaboradores( IGxContext context )
      {
         this.context = context;
         IsMain = false;
         dsAFPrivado = context.GetDataStore("AFPrivado");
         dsDefault = context.GetDataStore("Default");
      }

      public void release( )
      {
      }

      public void execute( string aP0_OrgJUseCod ,
                           out GxSimpleCollection<string> aP1_OrgCUseCod )
      {
         this.AV8OrgJUseCod = aP0_OrgJUseCod;
         // The output collection starts empty and is filled only by the JSON parse in
         // executePrivate.
         this.AV9OrgCUseCod = new GxSimpleCollection<string>() ;
         initialize();
         executePrivate();
         aP1_OrgCUseCod=this.AV9OrgCUseCod;
      }

      public GxSimpleCollection<string> executeUdp( string aP0_OrgJUseCod )
      {
         execute(aP0_OrgJUseCod, out aP1_OrgCUseCod);
         return AV9OrgCUseCod ;
      }

      public void executeSubmit( string aP0_OrgJUseCod ,
                                 out GxSimpleCollection<string> aP1_OrgCUseCod )
      {
         prc_act_lista_mis_colaboradores objprc_act_lista_mis_colaboradores;
         objprc_act_lista_mis_colaboradores = new prc_act_lista_mis_colaboradores();
         objprc_act_lista_mis_colaboradores.AV8OrgJUseCod = aP0_OrgJUseCod;
         objprc_act_lista_mis_colaboradores.AV9OrgCUseCod = new GxSimpleCollection<string>() ;
         objprc_act_lista_mis_colaboradores.context.SetSubmitInitialConfig(context);
         objprc_act_lista_mis_colaboradores.initialize();
         ThreadPool.QueueUserWorkItem( PropagateCulture(new WaitCallback( executePrivateCatch )),objprc_act_lista_mis_colaboradores);
         aP1_OrgCUseCod=this.AV9OrgCUseCod;
      }

      private void executePrivateCatch( object stateInfo )
      {
         try
         {
            ((prc_act_lista_mis_colaboradores)stateInfo).executePrivate();
         }
         catch ( Exception e )
         {
            GXUtil.SaveToEventLog("Design", e);
            throw e;
         }
      }

      void executePrivate( )
      {
         /* Using cursor P003I2 */
         pr_default.execute(0, new Object[] {AV8OrgJUseCod, AV16Json});
         // After execute, the provider has written the first result row into element 0 of each
         // buffer. The code may therefore be replaced by whatever value the procedure returns for
         // it.
         AV8OrgJUseCod = P003I2_AV8OrgJUseCod[0];
         AV16Json = P003I2_AV16Json[0];
         AV8OrgJUseCod = P003I2_AV8OrgJUseCod[0];
         AV16Json = P003I2_AV16Json[0];
         // The cursor is closed once the single row has been read, before any processing of the
         // text.
         pr_default.close(0);
         // Every backslash is removed so that escaped quotes become plain ones before parsing. For
         // example, [\"A1\",\"B2\"] becomes ["A1","B2"], which parses into two codes.
         AV16Json = StringUtil.StringReplace( AV16Json, "\\", "");
         // Parsing fills the collection that execute hands back through its out parameter.
         AV9OrgCUseCod.FromJSonString(AV16Json, null);
         // The parsed list is stored in the session under SES_colab_OrgCUseCod, so every call
         // overwrites the previous value.
         AV13WebSession.Set("SES_colab_OrgCUseCod", AV9OrgCUseCod.ToJSonString(false));
         cleanup();
      }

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

      public override void initialize( )
      {
         AV16Json = "";
         P003I2_AV8OrgJUseCod = new string[] {""} ;
         P003I2_AV16Json = new string[] {""} ;
         AV13WebSession = context.GetSession();
         // The buffer order here must match getResults for cursor 0: buf[0] receives the code and
         // buf[1] receives the JSON.
         pr_default = new DataStoreProvider(context, new prc_act_lista_mis_colaboradores__default(),
            new Object[][] {
                new Object[] {
               P003I2_AV8OrgJUseCod, P003I2_AV16Json
               }
            }
         );
         /* GeneXus formulas. */
         context.Gx_err = 0;
      }

      private string AV16Json ;
      private string AV8OrgJUseCod ;
      private GeneXus.Data.IGxDataStore dsAFPrivado ;
      private GeneXus.Data.IGxDataStore dsDefault ;
      private IDataStoreProvider pr_default ;
      private string[] P003I2_AV8OrgJUseCod ;
      private string[] P003I2_AV16Json ;
      private GxSimpleCollection<string> aP1_OrgCUseCod ;
      private IGxSession AV13WebSession ;
      private GxSimpleCollection<string> AV9OrgCUseCod ;
   }

   /// <summary>
   /// Supplies the cursor definition, parameter binding and column mapping that the
   /// DataStoreProvider in initialize uses.
   /// </summary>
   public class prc_act_lista_mis_colaboradores__default : DataStoreHelperBase, IDataStoreHelper
   {
      public ICursor[] getCursors( )
      {
         cursorDefinitions();
         return new Cursor[] {
          new ForEachCursor(def[0])
       };
      }

      private static CursorDef[] def;
      private void cursorDefinitions( )
      {
         // The definitions are static and built only on the first call, so every instance shares
         // them.
         if ( def == null )
         {
            Object[] prmP003I2;
            // The parameter order (code, then JSON text) must match the order used in
            // setParameters and in the execute call.
            prmP003I2 = new Object[] {
            new Object[] {"@OrgJUseCod",SqlDbType.VarChar,40,0} ,
            new Object[] {"@Json",SqlDbType.VarChar,2097152,0}
            };
            // This cursor names a stored procedure instead of SQL text.
            def = new CursorDef[] {
                new CursorDef("P003I2", "usp_lista_colaboradores", GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, prmP003I2, 0 )
             };
         }
      }

      public void getResults( int cursor ,
                              IFieldGetter rslt ,
                              Object[] buf )
      {
         switch ( cursor )
         {
               // Column 1 goes to the code buffer and column 2 goes to the JSON buffer.
               case 0 :
                  ((string[]) buf[0])[0] = rslt.getVarchar(1);
                  ((string[]) buf[1])[0] = rslt.getVarchar(2);
                  return;
         }
      }

      public void setParameters( int cursor ,
                                 IFieldSetter stmt ,
                                 Object[] parms )
      {
         switch ( cursor )
         {
               case 0 :
                  // parms holds the values passed to pr_default.execute, in the same order.
                  stmt.SetParameter(1, parms[0]);
                  stmt.SetParameter(2, parms[1]);
                  return;
         }
      }
   }

}
