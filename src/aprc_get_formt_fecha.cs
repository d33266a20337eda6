/*
 * Builds a script tag that attaches a dd/mm/yyyy datepicker to the element whose id is the given
 * name, returning it through the out parameter. execute stores the name, resets the error code,
 * then builds the string and runs cleanup.
 */
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
using GeneXus.Utils;
using System;
namespace GeneXus.Programs
{
	public class aprc_get_formt_fecha : GXProcedure
	{
		public aprc_get_formt_fecha( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void release( )
		{
		}

		public void execute( string aP0_GxAtributoName ,
                           out string aP1_GxScript )
		{
			this.AV8GxAtributoName = aP0_GxAtributoName;
			this.AV9GxScript = "" ;
			initialize();
			executePrivate();
			aP1_GxScript=this.AV9GxScript;
		}

		private void executePrivate( )
		{
			AV9GxScript = "<script>  var input = document.getElementById('" + AV8GxAtributoName + "');$(input).datepicker({format: 'dd/mm/yyyy'});</script>" ;
			cleanup();
		}

		public override void cleanup( )
		{
			CloseOpenCursors();
			// The constructor sets IsMain to false, so connections stay open for the caller to
			// close.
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

		private string AV9GxScript ;
		private string AV8GxAtributoName ;
	}

}
