/*
 * Builds the text of an HTML script element that makes a button show or hide a page element, both
 * found by the ids passed in. A click on the button switches the element's inline display between
 * "none" and "block". A click anywhere else on the page hides the element while it is shown. The
 * procedure only returns this markup, and the caller must place it in the page for it to run.
 */
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
using GeneXus.Utils;
using System;
namespace GeneXus.Programs
{
	public class prc_act_script_ventana : GXProcedure
	{
		public prc_act_script_ventana( )
		{
			context = new GxContext( );
			DataStoreUtil.LoadDataStores(context);
			IsMain = true;
			context.SetDefaultTheme("TemaAdminLTE");
		}

		public prc_act_script_ventana( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void release( )
		{
		}

		/// <summary>
		/// aP0_id_btn is the id of the button that toggles, and aP1_id_ventana is the id of the
		/// element being shown or hidden, and the script comes back through aP2_js_abrir_cerrar.
		/// </summary>
		public void execute( string aP0_id_btn ,
                           string aP1_id_ventana ,
                           out string aP2_js_abrir_cerrar )
		{
			this.AV10id_btn = aP0_id_btn;
			this.AV9id_ventana = aP1_id_ventana;
			this.AV8js_abrir_cerrar = "" ;
			initialize();
			executePrivate();
			aP2_js_abrir_cerrar=this.AV8js_abrir_cerrar;
		}

		public string executeUdp( string aP0_id_btn ,
                                string aP1_id_ventana )
		{
			execute(aP0_id_btn, aP1_id_ventana, out aP2_js_abrir_cerrar);
			return AV8js_abrir_cerrar ;
		}

		/// <summary>
		/// The queued instance gets its own copies of the ids, so the caller's instance keeps
		/// nothing from that run.
		/// </summary>
		public void executeSubmit( string aP0_id_btn ,
                                 string aP1_id_ventana ,
                                 out string aP2_js_abrir_cerrar )
		{
			prc_act_script_ventana objprc_act_script_ventana;
			objprc_act_script_ventana = new prc_act_script_ventana();
			objprc_act_script_ventana.AV10id_btn = aP0_id_btn;
			objprc_act_script_ventana.AV9id_ventana = aP1_id_ventana;
			objprc_act_script_ventana.AV8js_abrir_cerrar = "" ;
			objprc_act_script_ventana.context.SetSubmitInitialConfig(context);
			objprc_act_script_ventana.initialize();
			System.Threading.ThreadPool.QueueUserWorkItem(GXProcedure.PropagateCulture(new System.Threading.WaitCallback(executePrivateCatch)),objprc_act_script_ventana);
			aP2_js_abrir_cerrar=this.AV8js_abrir_cerrar;
		}

		private void executePrivateCatch( object stateInfo )
		{
			try
			{
				((prc_act_script_ventana)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				GXUtil.SaveToEventLog("Design", e);
				throw;
			}
		}

		private void executePrivate( )
		{
			// The button handler calls stopPropagation so the same click does not also reach the
			// document listener, which would hide the element right after showing it. The toggle
			// only acts when display is exactly "none" or "block", so an element with no inline
			// display value is not changed by the button. The document listener compares only the
			// click target with the element itself, so a click on a child of the element also
			// hides it.
			AV8js_abrir_cerrar = "<script>  var div = document.getElementById('" + AV9id_ventana + "');var but = document.getElementById('" + AV10id_btn + "');function showHide(e){\te.preventDefault();\te.stopPropagation();\tif(div.style.display == \"none\"){\t\tdiv.style.display = \"block\";\t} else if(div.style.display == \"block\"){\t\tdiv.style.display = \"none\";\t}}but.addEventListener(\"click\", showHide, false);document.addEventListener(\"click\", function(e){console.log('clic');var clic = e.target;console.log(clic);if(div.style.display == \"block\" && clic != div){div.style.display = \"none\";}}, false);</script>" ;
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

		protected void CloseOpenCursors()
		{
		}

		/// <summary>
		/// No other state needs resetting here, because the script is rebuilt from scratch on each
		/// run.
		/// </summary>
		public override void initialize( )
		{
			context.Gx_err = 0;
		}

		private string AV8js_abrir_cerrar ;
		private string AV10id_btn ;
		private string AV9id_ventana ;
		private string aP2_js_abrir_cerrar ;
	}

}
