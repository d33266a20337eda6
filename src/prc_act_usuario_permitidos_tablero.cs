/*
 * Builds the list of users permitted on the board whose id is passed in. It reads the current user
 * code from the web session and gets that user's collaborator codes from
 * prc_act_lista_mis_colaboradores. It then adds the user to that list. Two dynamic queries are
 * restricted to those codes and the board id. Every matching permission row becomes an item, and
 * then at most one board row adds the board's own user. Each item carries a code, an email and a
 * name, and the permission rows come first. The __default helper builds each query's SQL with an
 * IN list, binds the board id, and maps result columns into the buffers that initialize registers.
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
   public class prc_act_usuario_permitidos_tablero : GXProcedure
   {
      public prc_act_usuario_permitidos_tablero( )
      {
         context = new GxContext( );
         DataStoreUtil.LoadDataStores( context);
         dsAFPrivado = context.GetDataStore("AFPrivado");
         dsDefault = context.GetDataStore("Default");
         IsMain = true;
         context.SetDefaultTheme("TemaAdminLTE");
      }

      public prc_act_usuario_permitidos_tablero( IGxContext context )
      {
         this.context = context;
         IsMain = false;
         dsAFPrivado = context.GetDataStore("AFPrivado");
         dsDefault = context.GetDataStore("Default");
      }

      public void release( )
      {
      }

      public void execute( long aP0_TABL_ID ,
                           out GXBaseCollection<Sdtsdt_act_usuario> aP1_sdt_act_usuario )
      {
         // The board id must be set before executePrivate, because both queries bind it.
         this.AV12TABL_ID = aP0_TABL_ID;
         this.AV13sdt_act_usuario = new GXBaseCollection<Sdtsdt_act_usuario>( context, "sdt_act_usuario", "Intranetu8") ;
         initialize();
         executePrivate();
         aP1_sdt_act_usuario=this.AV13sdt_act_usuario;
      }

      public GXBaseCollection<Sdtsdt_act_usuario> executeUdp( long aP0_TABL_ID )
      {
         // execute fills AV13sdt_act_usuario, which is returned directly after the call.
         execute(aP0_TABL_ID, out aP1_sdt_act_usuario);
         return AV13sdt_act_usuario ;
      }

      public void executeSubmit( long aP0_TABL_ID ,
                                 out GXBaseCollection<Sdtsdt_act_usuario> aP1_sdt_act_usuario )
      {
         prc_act_usuario_permitidos_tablero objprc_act_usuario_permitidos_tablero;
         objprc_act_usuario_permitidos_tablero = new prc_act_usuario_permitidos_tablero();
         objprc_act_usuario_permitidos_tablero.AV12TABL_ID = aP0_TABL_ID;
         objprc_act_usuario_permitidos_tablero.AV13sdt_act_usuario = new GXBaseCollection<Sdtsdt_act_usuario>( context, "sdt_act_usuario", "Intranetu8") ;
         objprc_act_usuario_permitidos_tablero.context.SetSubmitInitialConfig(context);
         objprc_act_usuario_permitidos_tablero.initialize();
         // The queued instance does the work, so this method returns before its queries have run.
         ThreadPool.QueueUserWorkItem( PropagateCulture(new WaitCallback( executePrivateCatch )),objprc_act_usuario_permitidos_tablero);
         aP1_sdt_act_usuario=this.AV13sdt_act_usuario;
      }

      private void executePrivateCatch( object stateInfo )
      {
         try
         {
            ((prc_act_usuario_permitidos_tablero)stateInfo).executePrivate();
         }
         catch ( Exception e )
         {
            GXUtil.SaveToEventLog("Design", e);
            throw e;
         }
      }

      void executePrivate( )
      {
         // The current user's code comes from the web session value SES_CODIGO_USUARIO.
         AV10TABL_USUARIO = AV11WEBSESSION.Get("SES_CODIGO_USUARIO");
         // The nested procedure shares this context, so it keeps connections open. It also
         // rewrites the session's collaborator list.
         new prc_act_lista_mis_colaboradores(context ).execute(  AV10TABL_USUARIO, out  AV8OrgCUseCod) ;
         // Adding the user guarantees that the IN list holds at least one code. It also lets the
         // user's own permission row and board row match.
         AV8OrgCUseCod.Add(AV10TABL_USUARIO, 0);
         // The constraint values are passed in the order conditional_P00412 expects: attribute,
         // code list, board id, attribute. getDynamicStatement then produces the SQL text from
         // them.
         pr_default.dynParam(0, new Object[]{ new Object[]{
                                              A81TABL_PERM_USUARIO ,
                                              AV8OrgCUseCod ,
                                              AV12TABL_ID ,
                                              A71TABL_ID } ,
                                              new int[]{
                                              7, 4, 4
                                              }
         });
         /* Using cursor P00412 */
         pr_default.execute(0, new Object[] {AV12TABL_ID});
         // Rows are read until the cursor status equals 101. A board with no matching permission
         // rows adds nothing here.
         while ( (pr_default.getStatus(0) != 101) )
         {
            // The provider has copied the current row into element 0 of each buffer, and the
            // values are read back from there.
            A81TABL_PERM_USUARIO = P00412_A81TABL_PERM_USUARIO[0];
            A71TABL_ID = P00412_A71TABL_ID[0];
            A563TABL_PERM_EMAIL = P00412_A563TABL_PERM_EMAIL[0];
            n563TABL_PERM_EMAIL = P00412_n563TABL_PERM_EMAIL[0];
            A567TABL_PERM_NOMCOM = P00412_A567TABL_PERM_NOMCOM[0];
            A563TABL_PERM_EMAIL = P00412_A563TABL_PERM_EMAIL[0];
            n563TABL_PERM_EMAIL = P00412_n563TABL_PERM_EMAIL[0];
            // A new item is created for each row so that each added entry is a separate object.
            AV14sdt_act_usuario_item = new Sdtsdt_act_usuario(context);
            AV14sdt_act_usuario_item.gxTpr_Usuario = A81TABL_PERM_USUARIO;
            AV14sdt_act_usuario_item.gxTpr_Usuario_email = A563TABL_PERM_EMAIL;
            AV14sdt_act_usuario_item.gxTpr_Usuario_nombre = A567TABL_PERM_NOMCOM;
            AV13sdt_act_usuario.Add(AV14sdt_act_usuario_item, 0);
            // readNext refills the same buffers with the next row and updates the status that the
            // loop tests.
            pr_default.readNext(0);
         }
         // Cursor 0 is closed before cursor 1 is opened.
         pr_default.close(0);
         // Cursor 1 uses the same code list and board id, but builds its SQL through
         // conditional_P00413.
         pr_default.dynParam(1, new Object[]{ new Object[]{
                                              A72TABL_USUARIO ,
                                              AV8OrgCUseCod ,
                                              AV12TABL_ID ,
                                              A71TABL_ID } ,
                                              new int[]{
                                              7, 10, 4, 4
                                              }
         });
         /* Using cursor P00413 */
         pr_default.execute(1, new Object[] {AV12TABL_ID});
         // This loop keeps only the first row: the break below ends it after one item, even when
         // several rows match.
         while ( (pr_default.getStatus(1) != 101) )
         {
            A72TABL_USUARIO = P00413_A72TABL_USUARIO[0];
            n72TABL_USUARIO = P00413_n72TABL_USUARIO[0];
            A71TABL_ID = P00413_A71TABL_ID[0];
            A573TABL_USUARIO_EMAIL = P00413_A573TABL_USUARIO_EMAIL[0];
            n573TABL_USUARIO_EMAIL = P00413_n573TABL_USUARIO_EMAIL[0];
            A574TABL_USUARIO_NOMBRE = P00413_A574TABL_USUARIO_NOMBRE[0];
            n574TABL_USUARIO_NOMBRE = P00413_n574TABL_USUARIO_NOMBRE[0];
            A573TABL_USUARIO_EMAIL = P00413_A573TABL_USUARIO_EMAIL[0];
            n573TABL_USUARIO_EMAIL = P00413_n573TABL_USUARIO_EMAIL[0];
            A574TABL_USUARIO_NOMBRE = P00413_A574TABL_USUARIO_NOMBRE[0];
            n574TABL_USUARIO_NOMBRE = P00413_n574TABL_USUARIO_NOMBRE[0];
            AV14sdt_act_usuario_item = new Sdtsdt_act_usuario(context);
            AV14sdt_act_usuario_item.gxTpr_Usuario = A72TABL_USUARIO;
            AV14sdt_act_usuario_item.gxTpr_Usuario_email = A573TABL_USUARIO_EMAIL;
            AV14sdt_act_usuario_item.gxTpr_Usuario_nombre = A574TABL_USUARIO_NOMBRE;
            AV13sdt_act_usuario.Add(AV14sdt_act_usuario_item, 0);
            // Leaving at this point adds at most one item from the board table, after all the
            // permission items.
            if (true) break;
            /* Exiting from a For First loop. */
         }
         pr_default.close(1);
         // cleanup closes connections only when this instance created its own context.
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
         AV10TABL_USUARIO = "";
         AV11WEBSESSION = context.GetSession();
         // The code list is created empty here and is replaced by the collection that the nested
         // procedure returns.
         AV8OrgCUseCod = new GxSimpleCollection<string>();
         scmdbuf = "";
         A81TABL_PERM_USUARIO = "";
         // Each buffer holds one element that the provider overwrites for every row that is
         // fetched.
         P00412_A81TABL_PERM_USUARIO = new string[] {""} ;
         P00412_A71TABL_ID = new long[1] ;
         P00412_A563TABL_PERM_EMAIL = new string[] {""} ;
         P00412_n563TABL_PERM_EMAIL = new bool[] {false} ;
         P00412_A567TABL_PERM_NOMCOM = new string[] {""} ;
         A563TABL_PERM_EMAIL = "";
         A567TABL_PERM_NOMCOM = "";
         AV14sdt_act_usuario_item = new Sdtsdt_act_usuario(context);
         A72TABL_USUARIO = "";
         P00413_A72TABL_USUARIO = new string[] {""} ;
         P00413_n72TABL_USUARIO = new bool[] {false} ;
         P00413_A71TABL_ID = new long[1] ;
         P00413_A573TABL_USUARIO_EMAIL = new string[] {""} ;
         P00413_n573TABL_USUARIO_EMAIL = new bool[] {false} ;
         P00413_A574TABL_USUARIO_NOMBRE = new string[] {""} ;
         P00413_n574TABL_USUARIO_NOMBRE = new bool[] {false} ;
         A573TABL_USUARIO_EMAIL = "";
         A574TABL_USUARIO_NOMBRE = "";
         // The buffer order in each inner array must match the buf indices that getResults uses
         // for that cursor.
         pr_default = new DataStoreProvider(context, new prc_act_usuario_permitidos_tablero__default(),
            new Object[][] {
                new Object[] {
               P00412_A81TABL_PERM_USUARIO, P00412_A71TABL_ID, P00412_A563TABL_PERM_EMAIL, P00412_n563TABL_PERM_EMAIL, P00412_A567TABL_PERM_NOMCOM
               }
               , new Object[] {
               P00413_A72TABL_USUARIO, P00413_n72TABL_USUARIO, P00413_A71TABL_ID, P00413_A573TABL_USUARIO_EMAIL, P00413_n573TABL_USUARIO_EMAIL, P00413_A574TABL_USUARIO_NOMBRE, P00413_n574TABL_USUARIO_NOMBRE
               }
            }
         );
         /* GeneXus formulas. */
         context.Gx_err = 0;
      }

      private long AV12TABL_ID ;
      private long A71TABL_ID ;
      private string AV10TABL_USUARIO ;
      private string scmdbuf ;
      private string A563TABL_PERM_EMAIL ;
      private string A573TABL_USUARIO_EMAIL ;
      private string A574TABL_USUARIO_NOMBRE ;
      private bool n563TABL_PERM_EMAIL ;
      private bool n72TABL_USUARIO ;
      private bool n573TABL_USUARIO_EMAIL ;
      private bool n574TABL_USUARIO_NOMBRE ;
      private string A81TABL_PERM_USUARIO ;
      private string A567TABL_PERM_NOMCOM ;
      private string A72TABL_USUARIO ;
      private GeneXus.Data.IGxDataStore dsAFPrivado ;
      private GeneXus.Data.IGxDataStore dsDefault ;
      private GeneXus.Http.IGxSession AV11WEBSESSION ;
      private IDataStoreProvider pr_default ;
      private string[] P00412_A81TABL_PERM_USUARIO ;
      private long[] P00412_A71TABL_ID ;
      private string[] P00412_A563TABL_PERM_EMAIL ;
      private bool[] P00412_n563TABL_PERM_EMAIL ;
      private string[] P00412_A567TABL_PERM_NOMCOM ;
      private string[] P00413_A72TABL_USUARIO ;
      private bool[] P00413_n72TABL_USUARIO ;
      private long[] P00413_A71TABL_ID ;
      private string[] P00413_A573TABL_USUARIO_EMAIL ;
      private bool[] P00413_n573TABL_USUARIO_EMAIL ;
      private string[] P00413_A574TABL_USUARIO_NOMBRE ;
      private bool[] P00413_n574TABL_USUARIO_NOMBRE ;
      private GXBaseCollection<Sdtsdt_act_usuario> aP1_sdt_act_usuario ;
      private GxSimpleCollection<string> AV8OrgCUseCod ;
      private GXBaseCollection<Sdtsdt_act_usuario> AV13sdt_act_usuario ;
      private Sdtsdt_act_usuario AV14sdt_act_usuario_item ;
   }

   public class prc_act_usuario_permitidos_tablero__default : DataStoreHelperBase, IDataStoreHelper
   {
      /// <summary>
      /// Returns a two-element array: [0] is the SQL text and [1] is a short array whose only
      /// element stays 0.
      /// </summary>
      protected Object[] conditional_P00412( IGxContext context ,
                                             string A81TABL_PERM_USUARIO ,
                                             GxSimpleCollection<string> AV8OrgCUseCod ,
                                             long AV12TABL_ID ,
                                             long A71TABL_ID )
      {
         System.Text.StringBuilder sWhereString = new System.Text.StringBuilder();
         string scmdbuf;
         short[] GXv_int1 = new short[1];
         Object[] GXv_Object2 = new Object[2];
         scmdbuf = "SELECT [TABL_PERM_USUARIO], [TABL_ID], [TABL_PERM_EMAIL], [TABL_PERM_NOMCOM] FROM [TABLEROPERMISO]";
         // The codes are written into the SQL text as an IN list built by ValueList, not bound as
         // parameters.
         AddWhere(sWhereString, "("+new GxDbmsUtils( new GxSqlServer()).ValueList(AV8OrgCUseCod, "[TABL_PERM_USUARIO] IN (", ")")+")");
         // The board id is the only bound parameter, and its name must match the cursor's
         // parameter definition.
         AddWhere(sWhereString, "([TABL_ID] = @AV12TABL_ID)");
         scmdbuf += sWhereString;
         // Because the board id is fixed, the rows come back ordered by user code.
         scmdbuf += " ORDER BY [TABL_ID], [TABL_PERM_USUARIO]";
         GXv_Object2[0] = scmdbuf;
         GXv_Object2[1] = GXv_int1;
         return GXv_Object2 ;
      }

      protected Object[] conditional_P00413( IGxContext context ,
                                             string A72TABL_USUARIO ,
                                             GxSimpleCollection<string> AV8OrgCUseCod ,
                                             long AV12TABL_ID ,
                                             long A71TABL_ID )
      {
         System.Text.StringBuilder sWhereString = new System.Text.StringBuilder();
         string scmdbuf;
         short[] GXv_int3 = new short[1];
         Object[] GXv_Object4 = new Object[2];
         // The query reads the board table's own user, email and name, restricted to the same code
         // list.
         scmdbuf = "SELECT [TABL_USUARIO], [TABL_ID], [TABL_USUARIO_EMAIL], [TABL_USUARIO_NOMBRE] FROM [TABLERO]";
         AddWhere(sWhereString, "("+new GxDbmsUtils( new GxSqlServer()).ValueList(AV8OrgCUseCod, "[TABL_USUARIO] IN (", ")")+")");
         AddWhere(sWhereString, "([TABL_ID] = @AV12TABL_ID)");
         scmdbuf += sWhereString;
         // With the board id fixed, this ordering does not decide which of several matching rows
         // comes first, and only that first row is kept.
         scmdbuf += " ORDER BY [TABL_ID]";
         GXv_Object4[0] = scmdbuf;
         GXv_Object4[1] = GXv_int3;
         return GXv_Object4 ;
      }

      /// <summary>
      /// The casts follow the order of the values given to dynParam, so that order must not change.
      /// Cursor numbers other than 0 and 1 fall back to the base class.
      /// </summary>
      public override Object [] getDynamicStatement( int cursor ,
                                                     IGxContext context ,
                                                     Object [] dynConstraints )
      {
         switch ( cursor )
         {
               case 0 :
                     return conditional_P00412(context, (string)dynConstraints[0] , (GxSimpleCollection<string>)dynConstraints[1] , (long)dynConstraints[2] , (long)dynConstraints[3] );
               case 1 :
                     return conditional_P00413(context, (string)dynConstraints[0] , (GxSimpleCollection<string>)dynConstraints[1] , (long)dynConstraints[2] , (long)dynConstraints[3] );
         }
         return base.getDynamicStatement(cursor, context, dynConstraints);
      }

      public ICursor[] getCursors( )
      {
         cursorDefinitions();
         return new Cursor[] {
          new ForEachCursor(def[0])
         ,new ForEachCursor(def[1])
       };
      }

      /// <summary>
      /// The definitions are static and built once, so every instance of this helper shares them.
      /// </summary>
      private static CursorDef[] def;
      private void cursorDefinitions( )
      {
         if ( def == null )
         {
            Object[] prmP00412;
            prmP00412 = new Object[] {
            new Object[] {"@AV12TABL_ID",SqlDbType.Decimal,10,0}
            };
            Object[] prmP00413;
            prmP00413 = new Object[] {
            new Object[] {"@AV12TABL_ID",SqlDbType.Decimal,10,0}
            };
            // Both cursors carry the placeholder text "scmdbuf" and pass this helper, so their SQL
            // comes from getDynamicStatement.
            def = new CursorDef[] {
                new CursorDef("P00412", "scmdbuf", false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP00412, 100, GxCacheFrequency.OFF ,false,false )
               ,new CursorDef("P00413", "scmdbuf", false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP00413, 1, GxCacheFrequency.OFF ,false,true )
             };
         }
      }

      public void getResults( int cursor ,
                              IFieldGetter rslt ,
                              Object[] buf )
      {
         switch ( cursor )
         {
               // Column 3 (email) gets a null flag, while column 4 (name) is read without one.
               case 0 :
                  ((string[]) buf[0])[0] = rslt.getVarchar(1);
                  ((long[]) buf[1])[0] = rslt.getLong(2);
                  ((string[]) buf[2])[0] = rslt.getVarchar(3);
                  ((bool[]) buf[3])[0] = rslt.wasNull(3);
                  ((string[]) buf[4])[0] = rslt.getVarchar(4);
                  return;
               // Cursor 1 records null flags for user, email and name, in buffers 1, 4 and 6.
               case 1 :
                  ((string[]) buf[0])[0] = rslt.getVarchar(1);
                  ((bool[]) buf[1])[0] = rslt.wasNull(1);
                  ((long[]) buf[2])[0] = rslt.getLong(2);
                  ((string[]) buf[3])[0] = rslt.getVarchar(3);
                  ((bool[]) buf[4])[0] = rslt.wasNull(3);
                  ((string[]) buf[5])[0] = rslt.getVarchar(4);
                  ((bool[]) buf[6])[0] = rslt.wasNull(4);
                  return;
         }
      }

      public void setParameters( int cursor ,
                                 IFieldSetter stmt ,
                                 Object[] parms )
      {
         short sIdx;
         switch ( cursor )
         {
               case 0 :
                  sIdx = 0;
                  // The board id is bound as parameter 1 only when the short flag in parms[0] is
                  // zero. Otherwise no parameter is set.
                  if ( (short)parms[0] == 0 )
                  {
                     sIdx = (short)(sIdx+1);
                     stmt.SetParameter(sIdx, parms[1]);
                  }
                  return;
               case 1 :
                  sIdx = 0;
                  if ( (short)parms[0] == 0 )
                  {
                     sIdx = (short)(sIdx+1);
                     stmt.SetParameter(sIdx, parms[1]);
                  }
                  return;
         }
      }
   }

}
