/*
 * Builds a list of user codes from the user code stored in the web session under
 * "SES_CODIGO_USUARIO". The list comes from prc_act_lista_mis_colaboradores, which runs on the
 * same context, and the session user's own code is then added to it. execute and executeUdp run on
 * the calling thread and give the list back. executeSubmit runs the same work on a thread-pool
 * thread, using a new instance that takes the caller's submit configuration.
 */
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Http;
using GeneXus.Procedure;
using GeneXus.Utils;
using System;
namespace GeneXus.Programs
{
	public class prc_act_lista_usuario_permitidos : GXProcedure
	{
		public prc_act_lista_usuario_permitidos( )
		{
			context = new GxContext( );
			DataStoreUtil.LoadDataStores(context);
			IsMain = true;
			context.SetDefaultTheme("TemaAdminLTE");
		}

		public prc_act_lista_usuario_permitidos( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void release( )
		{
		}

		/// <summary>
		/// The collection created here is replaced during executePrivate by the one the called
		/// procedure returns, and that collection is what the out parameter receives.
		/// </summary>
		public void execute( long aP0_TABL_ID ,
                           out GxSimpleCollection<string> aP1_OrgCUseCod )
		{
			this.AV12TABL_ID = aP0_TABL_ID;
			this.AV8OrgCUseCod = new GxSimpleCollection<string>() ;
			initialize();
			executePrivate();
			aP1_OrgCUseCod=this.AV8OrgCUseCod;
		}

		public GxSimpleCollection<string> executeUdp( long aP0_TABL_ID )
		{
			execute(aP0_TABL_ID, out aP1_OrgCUseCod);
			return AV8OrgCUseCod ;
		}

		public void executeSubmit( long aP0_TABL_ID ,
                                 out GxSimpleCollection<string> aP1_OrgCUseCod )
		{
			prc_act_lista_usuario_permitidos objprc_act_lista_usuario_permitidos;
			objprc_act_lista_usuario_permitidos = new prc_act_lista_usuario_permitidos();
			objprc_act_lista_usuario_permitidos.AV12TABL_ID = aP0_TABL_ID;
			objprc_act_lista_usuario_permitidos.AV8OrgCUseCod = new GxSimpleCollection<string>() ;
			objprc_act_lista_usuario_permitidos.context.SetSubmitInitialConfig(context);
			objprc_act_lista_usuario_permitidos.initialize();
			System.Threading.ThreadPool.QueueUserWorkItem(GXProcedure.PropagateCulture(new System.Threading.WaitCallback(executePrivateCatch)),objprc_act_lista_usuario_permitidos);
			aP1_OrgCUseCod=this.AV8OrgCUseCod;
		}

		private void executePrivateCatch( object stateInfo )
		{
			try
			{
				((prc_act_lista_usuario_permitidos)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				GXUtil.SaveToEventLog("Design", e);
				throw;
			}
		}

		private void executePrivate( )
		{
			// The session must already be set by initialize, because the user code is read from it
			// here.
			AV10TABL_USUARIO = AV11WEBSESSION.Get("SES_CODIGO_USUARIO");
			new prc_act_lista_mis_colaboradores(context ).execute( AV10TABL_USUARIO, out AV8OrgCUseCod) ;
			// After this call the list holds at least one entry, even when the called procedure
			// returns no collaborators.
			AV8OrgCUseCod.Add(AV10TABL_USUARIO, 0);
			cleanup();
		}

		/// <summary>
		/// Connections are closed only when this instance built its own context (IsMain), so a
		/// context lent by a caller stays open.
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

		protected void CloseOpenCursors()
		{
		}

		public override void initialize( )
		{
			AV10TABL_USUARIO = "" ;
			AV11WEBSESSION = context.GetSession();
			context.Gx_err = 0;
		}

		private long AV12TABL_ID ;
		private string AV10TABL_USUARIO ;
		private IGxSession AV11WEBSESSION ;
		private GxSimpleCollection<string> aP1_OrgCUseCod ;
		private GxSimpleCollection<string> AV8OrgCUseCod ;
	}

}
