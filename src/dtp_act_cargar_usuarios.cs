/*
 * Builds a collection of user records for a board id. It calls prc_act_usuario_permitidos_tablero,
 * then copies each returned item field by field into a new object that is appended to the result
 * collection. execute stores the id and creates an empty output collection, runs initialize, then
 * runs executePrivate, which ends with cleanup. executeUdp wraps execute and returns the filled
 * collection. executeSubmit prepares a second instance and runs its executePrivate on a
 * thread-pool thread.
 */
using System;
using System.Threading;
using System.Xml.Serialization;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
using GeneXus.Resources;
using GeneXus.Utils;
using GeneXus.Http;
using GeneXus.Http.Client;
namespace GeneXus.Programs {
   public class dtp_act_cargar_usuarios : GXProcedure
   {
      public dtp_act_cargar_usuarios( )
      {
         // This instance owns its context, so IsMain is true and cleanup closes its connections.
         context = new GxContext( );
         DataStoreUtil.LoadDataStores( context);
         IsMain = true;
         context.SetDefaultTheme("TemaAdminLTE");
      }

      public dtp_act_cargar_usuarios( IGxContext context )
      {
         this.context = context;
         // A caller's context is shared here, so IsMain stays false and cleanup leaves the
         // caller's connections open.
         IsMain = false;
      }

      public void release( )
      {
      }

      public void execute( long aP0_TABL_ID ,
                           out GXBaseCollection<Sdtsdt_act_usuario> aP1_Gxm2rootcol )
      {
         this.AV6TABL_ID = aP0_TABL_ID;
         this.Gxm2rootcol = new GXBaseCollection<Sdtsdt_act_usuario>( context, "sdt_act_usuario", "Intranetu8") ;
         initialize();
         executePrivate();
         aP1_Gxm2rootcol=this.Gxm2rootcol;
      }

      public GXBaseCollection<Sdtsdt_act_usuario> executeUdp( long aP0_TABL_ID )
      {
         execute(aP0_TABL_ID, out aP1_Gxm2rootcol);
         return Gxm2rootcol ;
      }

      public void executeSubmit( long aP0_TABL_ID ,
                                 out GXBaseCollection<Sdtsdt_act_usuario> aP1_Gxm2rootcol )
      {
         dtp_act_cargar_usuarios objdtp_act_cargar_usuarios;
         objdtp_act_cargar_usuarios = new dtp_act_cargar_usuarios();
         objdtp_act_cargar_usuarios.AV6TABL_ID = aP0_TABL_ID;
         objdtp_act_cargar_usuarios.Gxm2rootcol = new GXBaseCollection<Sdtsdt_act_usuario>( context, "sdt_act_usuario", "Intranetu8") ;
         objdtp_act_cargar_usuarios.context.SetSubmitInitialConfig(context);
         objdtp_act_cargar_usuarios.initialize();
         // The work is queued and this method returns before executePrivate has run on the new
         // instance.
         ThreadPool.QueueUserWorkItem( PropagateCulture(new WaitCallback( executePrivateCatch )),objdtp_act_cargar_usuarios);
         aP1_Gxm2rootcol=this.Gxm2rootcol;
      }

      private void executePrivateCatch( object stateInfo )
      {
         try
         {
            ((dtp_act_cargar_usuarios)stateInfo).executePrivate();
         }
         catch ( Exception e )
         {
            // The failure is logged under "Design" and rethrown on the pool thread, where no
            // caller of executeSubmit can catch it.
            GXUtil.SaveToEventLog("Design", e);
            throw e;
         }
      }

      void executePrivate( )
      {
         AV12GXV2 = 1;
         // The called procedure shares this context, so it leaves connections open for this
         // procedure's own cleanup.
         new prc_act_usuario_permitidos_tablero(context ).execute(  AV6TABL_ID, out  AV11GXV1) ;
         // Indexing is 1-based and runs while the index is at most Count; a list of 3 reads items
         // 1, 2 and 3, and an empty list skips the loop.
         while ( AV12GXV2 <= AV11GXV1.Count )
         {
            AV5sdt_act_usuario = AV11GXV1.Item(AV12GXV2);
            // A fresh object is created for each source item so that each added entry is a
            // separate instance.
            Gxm1sdt_act_usuario = new Sdtsdt_act_usuario(context);
            Gxm2rootcol.Add(Gxm1sdt_act_usuario, 0);
            Gxm1sdt_act_usuario.gxTpr_Usuario = AV5sdt_act_usuario.gxTpr_Usuario;
            Gxm1sdt_act_usuario.gxTpr_Usuario_nombre = AV5sdt_act_usuario.gxTpr_Usuario_nombre;
            Gxm1sdt_act_usuario.gxTpr_Usuario_email = AV5sdt_act_usuario.gxTpr_Usuario_email;
            Gxm1sdt_act_usuario.gxTpr_Usuario_html = AV5sdt_act_usuario.gxTpr_Usuario_html;
            Gxm1sdt_act_usuario.gxTpr_Usuario_nuevo = AV5sdt_act_usuario.gxTpr_Usuario_nuevo;
            AV12GXV2 = AV12GXV2+1;
         }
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
         // Working objects are allocated here, so initialize must run before executePrivate.
         AV11GXV1 = new GXBaseCollection<Sdtsdt_act_usuario>( context, "sdt_act_usuario", "Intranetu8");
         AV5sdt_act_usuario = new Sdtsdt_act_usuario(context);
         Gxm1sdt_act_usuario = new Sdtsdt_act_usuario(context);
         /* GeneXus formulas. */
         context.Gx_err = 0;
      }

      private int AV12GXV2 ;
      private long AV6TABL_ID ;
      private GXBaseCollection<Sdtsdt_act_usuario> aP1_Gxm2rootcol ;
      private GXBaseCollection<Sdtsdt_act_usuario> Gxm2rootcol ;
      private GXBaseCollection<Sdtsdt_act_usuario> AV11GXV1 ;
      private Sdtsdt_act_usuario AV5sdt_act_usuario ;
      private Sdtsdt_act_usuario Gxm1sdt_act_usuario ;
   }

}
