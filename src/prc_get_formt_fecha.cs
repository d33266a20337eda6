/*
 * Returns a script string for an attribute name by handing the work to a class named
 * "aprc_get_formt_fecha", which is found and run by name at run time through ClassLoader. Both
 * parameters travel in one object array, and after the call the script is read back from that
 * array. The two data stores are looked up when the object is built, in both constructors.
 */
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Metadata;
using GeneXus.Procedure;
using GeneXus.Utils;
using System;
namespace GeneXus.Programs
{
	public class prc_get_formt_fecha : GXProcedure
	{
		public prc_get_formt_fecha( )
		{
			context = new GxContext( );
			DataStoreUtil.LoadDataStores(context);
			dsAFPrivado = context.GetDataStore("AFPrivado");
			dsDefault = context.GetDataStore("Default");
			IsMain = true;
		}

		public prc_get_formt_fecha( IGxContext context )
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
		/// GxScript is set to "" first, so the caller receives an empty string if the loaded class
		/// writes nothing back.
		/// </summary>
		public void execute( string aP0_GxAtributoName ,
                           out string aP1_GxScript )
		{
			this.GxAtributoName = aP0_GxAtributoName;
			this.GxScript = "" ;
			initialize();
			executePrivate();
			aP1_GxScript=this.GxScript;
		}

		public string executeUdp( string aP0_GxAtributoName )
		{
			execute(aP0_GxAtributoName, out aP1_GxScript);
			return GxScript ;
		}

		public void executeSubmit( string aP0_GxAtributoName ,
                                 out string aP1_GxScript )
		{
			prc_get_formt_fecha objprc_get_formt_fecha;
			objprc_get_formt_fecha = new prc_get_formt_fecha();
			objprc_get_formt_fecha.GxAtributoName = aP0_GxAtributoName;
			objprc_get_formt_fecha.GxScript = "" ;
			objprc_get_formt_fecha.context.SetSubmitInitialConfig(context);
			objprc_get_formt_fecha.initialize();
			System.Threading.ThreadPool.QueueUserWorkItem(GXProcedure.PropagateCulture(new System.Threading.WaitCallback(executePrivateCatch)),objprc_get_formt_fecha);
			aP1_GxScript=this.GxScript;
		}

		private void executePrivateCatch( object stateInfo )
		{
			try
			{
				((prc_get_formt_fecha)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				GXUtil.SaveToEventLog("Design", e);
				throw;
			}
		}

		private void executePrivate( )
		{
			// The order in this array must match the execute signature of the loaded class, with
			// the attribute name at index 0 and the script at index 1.
			args = new Object[] {GxAtributoName, GxScript} ;
			ClassLoader.Execute("aprc_get_formt_fecha", "GeneXus.Programs", "aprc_get_formt_fecha", new Object[] {context}, "execute", args);
			// The value at index 1 is taken only when the array still holds both slots, and
			// otherwise GxScript keeps the "" set by execute.
			if ( ( args != null ) && ( args.Length == 2 ) )
			{
				GxScript = (string)(args[1]) ;
			}
			cleanup();
		}

		/// <summary>
		/// This cleanup closes connections only when the context belongs to this instance, and
		/// unlike the sibling procedures it does not call exitApplication.
		/// </summary>
		public override void cleanup( )
		{
			CloseOpenCursors();
			if ( IsMain )
			{
				context.CloseConnections();
			}
		}

		protected void CloseOpenCursors()
		{
		}

		public override void initialize( )
		{
			context.Gx_err = 0;
		}

		private string GxAtributoName ;
		private string GxScript ;
		private IGxDataStore dsAFPrivado ;
		private IGxDataStore dsDefault ;
		private Object[] args ;
		private string aP1_GxScript ;
	}

}
