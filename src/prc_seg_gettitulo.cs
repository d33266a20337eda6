/*
 * Builds the HTML for a page header. The output is a section with a heading made of a title and a
 * small description, followed by a breadcrumb list. The list starts with a fixed "Inicio" link to
 * wbp_seg_appweb.aspx, then has up to seven optional links in parameter order, and ends with the
 * current object as the active item, which has no link. Every value passed in is run through
 * WebUtility.HtmlEncode before it is placed in the markup. execute returns the markup through its
 * out parameter, executeUdp returns it directly, and executeSubmit queues the work on a
 * thread-pool thread.
 */
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
using GeneXus.Utils;
using System;
using System.Net;
namespace GeneXus.Programs
{
	public class prc_seg_gettitulo : GXProcedure
	{
		public prc_seg_gettitulo( )
		{
			context = new GxContext( );
			DataStoreUtil.LoadDataStores(context);
			IsMain = true;
			context.SetDefaultTheme("TemaAdminLTE");
		}

		public prc_seg_gettitulo( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void release( )
		{
		}

		/// <summary>
		/// Each LinkNomN is the visible text for the matching LinkN, which is the href, and
		/// aP16_Objeto is the text of the final, active breadcrumb item.
		/// </summary>
		public void execute( string aP0_Titulo ,
                           string aP1_Descripcion ,
                           string aP2_LinkNom1 ,
                           string aP3_Link1 ,
                           string aP4_LinkNom2 ,
                           string aP5_Link2 ,
                           string aP6_LinkNom3 ,
                           string aP7_Link3 ,
                           string aP8_LinkNom4 ,
                           string aP9_Link4 ,
                           string aP10_LinkNom5 ,
                           string aP11_Link5 ,
                           string aP12_LinkNom6 ,
                           string aP13_Link6 ,
                           string aP14_LinkNom7 ,
                           string aP15_Link7 ,
                           string aP16_Objeto ,
                           out string aP17_Html )
		{
			this.AV25Titulo = aP0_Titulo;
			this.AV8Descripcion = aP1_Descripcion;
			this.AV17LinkNom1 = aP2_LinkNom1;
			this.AV10Link1 = aP3_Link1;
			this.AV18LinkNom2 = aP4_LinkNom2;
			this.AV11Link2 = aP5_Link2;
			this.AV19LinkNom3 = aP6_LinkNom3;
			this.AV12Link3 = aP7_Link3;
			this.AV20LinkNom4 = aP8_LinkNom4;
			this.AV13Link4 = aP9_Link4;
			this.AV21LinkNom5 = aP10_LinkNom5;
			this.AV14Link5 = aP11_Link5;
			this.AV22LinkNom6 = aP12_LinkNom6;
			this.AV15Link6 = aP13_Link6;
			this.AV23LinkNom7 = aP14_LinkNom7;
			this.AV16Link7 = aP15_Link7;
			this.AV24Objeto = aP16_Objeto;
			this.AV9Html = "" ;
			initialize();
			executePrivate();
			aP17_Html=this.AV9Html;
		}

		/// <summary>
		/// This is the same as execute, except that it returns the markup instead of using an out
		/// parameter.
		/// </summary>
		public string executeUdp( string aP0_Titulo ,
                                string aP1_Descripcion ,
                                string aP2_LinkNom1 ,
                                string aP3_Link1 ,
                                string aP4_LinkNom2 ,
                                string aP5_Link2 ,
                                string aP6_LinkNom3 ,
                                string aP7_Link3 ,
                                string aP8_LinkNom4 ,
                                string aP9_Link4 ,
                                string aP10_LinkNom5 ,
                                string aP11_Link5 ,
                                string aP12_LinkNom6 ,
                                string aP13_Link6 ,
                                string aP14_LinkNom7 ,
                                string aP15_Link7 ,
                                string aP16_Objeto )
		{
			execute(aP0_Titulo, aP1_Descripcion, aP2_LinkNom1, aP3_Link1, aP4_LinkNom2, aP5_Link2, aP6_LinkNom3, aP7_Link3, aP8_LinkNom4, aP9_Link4, aP10_LinkNom5, aP11_Link5, aP12_LinkNom6, aP13_Link6, aP14_LinkNom7, aP15_Link7, aP16_Objeto, out aP17_Html);
			return AV9Html ;
		}

		/// <summary>
		/// The queued instance gets its own copies of all seventeen inputs and builds the markup in
		/// its own field.
		/// </summary>
		public void executeSubmit( string aP0_Titulo ,
                                 string aP1_Descripcion ,
                                 string aP2_LinkNom1 ,
                                 string aP3_Link1 ,
                                 string aP4_LinkNom2 ,
                                 string aP5_Link2 ,
                                 string aP6_LinkNom3 ,
                                 string aP7_Link3 ,
                                 string aP8_LinkNom4 ,
                                 string aP9_Link4 ,
                                 string aP10_LinkNom5 ,
                                 string aP11_Link5 ,
                                 string aP12_LinkNom6 ,
                                 string aP13_Link6 ,
                                 string aP14_LinkNom7 ,
                                 string aP15_Link7 ,
                                 string aP16_Objeto ,
                                 out string aP17_Html )
		{
			prc_seg_gettitulo objprc_seg_gettitulo;
			objprc_seg_gettitulo = new prc_seg_gettitulo();
			objprc_seg_gettitulo.AV25Titulo = aP0_Titulo;
			objprc_seg_gettitulo.AV8Descripcion = aP1_Descripcion;
			objprc_seg_gettitulo.AV17LinkNom1 = aP2_LinkNom1;
			objprc_seg_gettitulo.AV10Link1 = aP3_Link1;
			objprc_seg_gettitulo.AV18LinkNom2 = aP4_LinkNom2;
			objprc_seg_gettitulo.AV11Link2 = aP5_Link2;
			objprc_seg_gettitulo.AV19LinkNom3 = aP6_LinkNom3;
			objprc_seg_gettitulo.AV12Link3 = aP7_Link3;
			objprc_seg_gettitulo.AV20LinkNom4 = aP8_LinkNom4;
			objprc_seg_gettitulo.AV13Link4 = aP9_Link4;
			objprc_seg_gettitulo.AV21LinkNom5 = aP10_LinkNom5;
			objprc_seg_gettitulo.AV14Link5 = aP11_Link5;
			objprc_seg_gettitulo.AV22LinkNom6 = aP12_LinkNom6;
			objprc_seg_gettitulo.AV15Link6 = aP13_Link6;
			objprc_seg_gettitulo.AV23LinkNom7 = aP14_LinkNom7;
			objprc_seg_gettitulo.AV16Link7 = aP15_Link7;
			objprc_seg_gettitulo.AV24Objeto = aP16_Objeto;
			objprc_seg_gettitulo.AV9Html = "" ;
			objprc_seg_gettitulo.context.SetSubmitInitialConfig(context);
			objprc_seg_gettitulo.initialize();
			System.Threading.ThreadPool.QueueUserWorkItem(GXProcedure.PropagateCulture(new System.Threading.WaitCallback(executePrivateCatch)),objprc_seg_gettitulo);
			aP17_Html=this.AV9Html;
		}

		private void executePrivateCatch( object stateInfo )
		{
			try
			{
				((prc_seg_gettitulo)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				GXUtil.SaveToEventLog("Design", e);
				throw;
			}
		}

		/// <summary>
		/// The field is reset first so that text from a previous run on the same instance is not
		/// appended to.
		/// </summary>
		private void executePrivate( )
		{
			AV9Html = "" ;
			AV9Html += "<section class=\"content-header\">" ;
			AV9Html += "      <h1>" ;
			// The title is encoded, so markup in it is shown as text. For example, "A & B" becomes
			// "A &amp; B" and "<b>" becomes "&lt;b&gt;".
			AV9Html += WebUtility.HtmlEncode( AV25Titulo) ;
			AV9Html = AV9Html + "        <small>" + WebUtility.HtmlEncode( AV8Descripcion) + "</small>" ;
			AV9Html += "      </h1>" ;
			AV9Html += "      <ol class=\"breadcrumb\">" ;
			// The home link is always the first breadcrumb, whatever the caller passes.
			AV9Html += "        <li><a href=\"wbp_seg_appweb.aspx\"><i class=\"fa fa-dashboard\"></i> Inicio</a></li>" ;
			// A link is added only when its href is not blank after right-trimming. A name whose
			// href is blank is dropped, and an href with an empty name gives an anchor with no
			// text. For example, with Link1 and Link3 set and Link2 blank, the list is Inicio,
			// link 1, link 3, and then the active item.
			if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV10Link1)) )
			{
				// The href is encoded as well, so a quote in it cannot end the attribute early. An
				// "&" in a query string becomes "&amp;", which the browser reads back as "&".
				AV9Html = AV9Html + "        <li><a href=\"" + WebUtility.HtmlEncode( AV10Link1) + "\">" + WebUtility.HtmlEncode( AV17LinkNom1) + "</a></li>" ;
			}
			if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV11Link2)) )
			{
				AV9Html = AV9Html + "        <li><a href=\"" + WebUtility.HtmlEncode( AV11Link2) + "\">" + WebUtility.HtmlEncode( AV18LinkNom2) + "</a></li>" ;
			}
			if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV12Link3)) )
			{
				AV9Html = AV9Html + "        <li><a href=\"" + WebUtility.HtmlEncode( AV12Link3) + "\">" + WebUtility.HtmlEncode( AV19LinkNom3) + "</a></li>" ;
			}
			if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV13Link4)) )
			{
				AV9Html = AV9Html + "        <li><a href=\"" + WebUtility.HtmlEncode( AV13Link4) + "\">" + WebUtility.HtmlEncode( AV20LinkNom4) + "</a></li>" ;
			}
			if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV14Link5)) )
			{
				AV9Html = AV9Html + "        <li><a href=\"" + WebUtility.HtmlEncode( AV14Link5) + "\">" + WebUtility.HtmlEncode( AV21LinkNom5) + "</a></li>" ;
			}
			if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV15Link6)) )
			{
				AV9Html = AV9Html + "        <li><a href=\"" + WebUtility.HtmlEncode( AV15Link6) + "\">" + WebUtility.HtmlEncode( AV22LinkNom6) + "</a></li>" ;
			}
			if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV16Link7)) )
			{
				AV9Html = AV9Html + "        <li><a href=\"" + WebUtility.HtmlEncode( AV16Link7) + "\">" + WebUtility.HtmlEncode( AV23LinkNom7) + "</a></li>" ;
			}
			// The active item is always written, so an empty aP16_Objeto still produces an empty
			// li element.
			AV9Html = AV9Html + "        <li class=\"active\">" + WebUtility.HtmlEncode( AV24Objeto) + "</li>" ;
			AV9Html += "      </ol>" ;
			AV9Html += "</section>" ;
			cleanup();
		}

		/// <summary>
		/// Connections are closed only for a context this instance created itself, and
		/// exitApplication then ends the run.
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
			context.Gx_err = 0;
		}

		/// <summary>
		/// These fields hold one run's inputs and output between execute and executePrivate, so a
		/// single instance should not build two headers at the same time.
		/// </summary>
		private string AV17LinkNom1 ;
		private string AV18LinkNom2 ;
		private string AV19LinkNom3 ;
		private string AV20LinkNom4 ;
		private string AV21LinkNom5 ;
		private string AV22LinkNom6 ;
		private string AV23LinkNom7 ;
		private string AV9Html ;
		private string AV25Titulo ;
		private string AV8Descripcion ;
		private string AV10Link1 ;
		private string AV11Link2 ;
		private string AV12Link3 ;
		private string AV13Link4 ;
		private string AV14Link5 ;
		private string AV15Link6 ;
		private string AV16Link7 ;
		private string AV24Objeto ;
		private string aP17_Html ;
	}

}
