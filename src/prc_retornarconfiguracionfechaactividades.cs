/*
 * Sets the activity date range in the web session from the session user's view setting in table
 * ACTCONF10. The helper class __default defines one cursor that reads every row with ConfSist
 * 'ACT', and getResults copies each fetched row into one-element arrays. executePrivate reads
 * those arrays after each fetch and keeps the ConfVisAct value of the matching user. It then
 * writes the start date to "SES_TARE_ACT_FECHA" and today's date to "SES_TARE_ACT_FECHA_HASTA", or
 * clears both keys.
 */
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using GeneXus.Http;
using GeneXus.Procedure;
using GeneXus.Utils;
using System;
namespace GeneXus.Programs
{
	public class prc_retornarconfiguracionfechaactividades : GXProcedure
	{
		public prc_retornarconfiguracionfechaactividades( )
		{
			context = new GxContext( );
			DataStoreUtil.LoadDataStores(context);
			dsAFPrivado = context.GetDataStore("AFPrivado");
			dsDefault = context.GetDataStore("Default");
			IsMain = true;
			context.SetDefaultTheme("TemaAdminLTE");
		}

		public prc_retornarconfiguracionfechaactividades( IGxContext context )
		{
			this.context = context;
			IsMain = false;
			dsAFPrivado = context.GetDataStore("AFPrivado");
			dsDefault = context.GetDataStore("Default");
		}

		public void release( )
		{
		}

		public void execute( )
		{
			initialize();
			executePrivate();
		}

		public void executeSubmit( )
		{
			prc_retornarconfiguracionfechaactividades objprc_retornarconfiguracionfechaactividades;
			objprc_retornarconfiguracionfechaactividades = new prc_retornarconfiguracionfechaactividades();
			objprc_retornarconfiguracionfechaactividades.context.SetSubmitInitialConfig(context);
			objprc_retornarconfiguracionfechaactividades.initialize();
			System.Threading.ThreadPool.QueueUserWorkItem(GXProcedure.PropagateCulture(new System.Threading.WaitCallback(executePrivateCatch)),objprc_retornarconfiguracionfechaactividades);
		}

		private void executePrivateCatch( object stateInfo )
		{
			try
			{
				((prc_retornarconfiguracionfechaactividades)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				GXUtil.SaveToEventLog("Design", e);
				throw;
			}
		}

		private void executePrivate( )
		{
			AV12ConfVisAct = "" ;
			// Today's server date with the time set to midnight is the end of every range below.
			AV14FechaFin = DateTimeUtil.ResetTime( DateTimeUtil.ServerNow( context, pr_default));
			/* Optimized SELECT. */
			/* Using cursor P005T2 */
			pr_default.execute(0);
			// The cursor returns all users' rows, and the loop continues until getStatus reports
			// 101, which ends it after the last row.
			while ( (pr_default.getStatus(0) != 101) )
			{
				A42ConfSist = P005T2_A42ConfSist[0];
				A41UseCod = P005T2_A41UseCod[0];
				A246ConfVisAct = P005T2_A246ConfVisAct[0];
				n246ConfVisAct = P005T2_n246ConfVisAct[0];
				// The user filter runs in memory, so if several rows match the session user, the
				// last one read is the value kept.
				if ( StringUtil.StrCmp(A41UseCod, AV11WEBSESSION.Get("SES_CODIGO_USUARIO")) == 0 )
				{
					AV12ConfVisAct = A246ConfVisAct;
				}
				pr_default.readNext(0);
			}
			pr_default.close(0);
			/* End optimized SELECT. */
			if ( String.IsNullOrEmpty(StringUtil.RTrim( AV12ConfVisAct)) )
			{
				AV11WEBSESSION.Set("SES_TARE_ACT_FECHA", "");
				AV11WEBSESSION.Set("SES_TARE_ACT_FECHA_HASTA", "");
			}
			else
			{
				if ( StringUtil.StrCmp(AV12ConfVisAct, "S") == 0 )
				{
					// With "S" the range starts on the first day of the current week, because
					// start = end − Dow + 1. For example, when Dow is 4 the start is 3 days before
					// today.
					AV15dia = (short)(DateTimeUtil.Dow(AV14FechaFin));
					AV13FechaInicio = DateTimeUtil.DAdd( DateTimeUtil.DAdd( AV14FechaFin, -(AV15dia)), 1);
					// Both keys use the same DToC format and separator, so the start and end
					// strings match in layout.
					AV11WEBSESSION.Set("SES_TARE_ACT_FECHA", StringUtil.Trim( context.localUtil.DToC( AV13FechaInicio, 2, "/")));
					AV11WEBSESSION.Set("SES_TARE_ACT_FECHA_HASTA", StringUtil.Trim( context.localUtil.DToC( AV14FechaFin, 2, "/")));
				}
				else
				{
					if ( StringUtil.StrCmp(AV12ConfVisAct, "M") == 0 )
					{
						// With "M" the same formula uses the day of the month. For example, on day
						// 17 the start is 17 − 17 + 1 = day 1 of the same month.
						AV15dia = (short)(DateTimeUtil.Day(AV14FechaFin));
						AV13FechaInicio = DateTimeUtil.DAdd( DateTimeUtil.DAdd( AV14FechaFin, -(AV15dia)), 1);
						AV11WEBSESSION.Set("SES_TARE_ACT_FECHA", StringUtil.Trim( context.localUtil.DToC( AV13FechaInicio, 2, "/")));
						AV11WEBSESSION.Set("SES_TARE_ACT_FECHA_HASTA", StringUtil.Trim( context.localUtil.DToC( AV14FechaFin, 2, "/")));
					}
					else
					{
						if ( StringUtil.StrCmp(AV12ConfVisAct, "A") == 0 )
						{
							// With "A" the start is built by hand as "01/01/" plus the four-digit
							// year, which reads the same whether the format puts day or month
							// first.
							AV15dia = (short)(DateTimeUtil.Year(AV14FechaFin));
							AV11WEBSESSION.Set("SES_TARE_ACT_FECHA", "01/01/"+StringUtil.Trim( StringUtil.Str( AV15dia, 4, 0)));
							AV11WEBSESSION.Set("SES_TARE_ACT_FECHA_HASTA", StringUtil.Trim( context.localUtil.DToC( AV14FechaFin, 2, "/")));
						}
						else
						{
							// Any code other than "S", "M" or "A" clears both keys, just as an
							// empty setting does.
							AV11WEBSESSION.Set("SES_TARE_ACT_FECHA", "");
							AV11WEBSESSION.Set("SES_TARE_ACT_FECHA_HASTA", "");
						}
					}
				}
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

		protected void CloseOpenCursors()
		{
		}

		public override void initialize( )
		{
			AV12ConfVisAct = "" ;
			AV14FechaFin = DateTime.MinValue;
			scmdbuf = "" ;
			P005T2_A42ConfSist = new string[] {""} ;
			P005T2_A41UseCod = new string[] {""} ;
			P005T2_A246ConfVisAct = new string[] {""} ;
			P005T2_n246ConfVisAct = new bool[] {false} ;
			A42ConfSist = "" ;
			A41UseCod = "" ;
			A246ConfVisAct = "" ;
			AV11WEBSESSION = context.GetSession();
			AV13FechaInicio = DateTime.MinValue;
			// The arrays are given here in the same order as the buf slots that getResults fills,
			// so reordering one list without the other would put the columns in the wrong
			// variables.
			pr_default = new DataStoreProvider(context, new prc_retornarconfiguracionfechaactividades__default(),
				new Object[][] {
					new Object[] {
					P005T2_A42ConfSist, P005T2_A41UseCod, P005T2_A246ConfVisAct, P005T2_n246ConfVisAct
					}
				}
			);
			context.Gx_err = 0;
		}

		private short AV15dia ;
		private string scmdbuf ;
		private DateTime AV14FechaFin ;
		private DateTime AV13FechaInicio ;
		private bool n246ConfVisAct ;
		private string AV12ConfVisAct ;
		private string A42ConfSist ;
		private string A41UseCod ;
		private string A246ConfVisAct ;
		private IGxSession AV11WEBSESSION ;
		private IGxDataStore dsDefault ;
		private IGxDataStore dsAFPrivado ;
		private IDataStoreProvider pr_default ;
		private string[] P005T2_A42ConfSist ;
		private string[] P005T2_A41UseCod ;
		private string[] P005T2_A246ConfVisAct ;
		private bool[] P005T2_n246ConfVisAct ;
	}

	/// <summary>
	/// Supplies the SQL and the result mapping for the single cursor used by
	/// prc_retornarconfiguracionfechaactividades.
	/// </summary>
	public class prc_retornarconfiguracionfechaactividades__default : DataStoreHelperBase, IDataStoreHelper
	{
		public ICursor[] getCursors( )
		{
			cursorDefinitions();
			return new Cursor[] {
			new ForEachCursor(def[0])
			};
		}

		private static CursorDef[] def;

		/// <summary>
		/// Columns 1 to 3 go into slot 0 of the first three arrays, and the fourth array records
		/// whether column 3 was null.
		/// </summary>
		public void getResults( int cursor ,
                              IFieldGetter rslt ,
                              Object[] buf )
		{
			switch ( cursor )
			{
				case 0 :
					((string[]) buf[0])[0] = rslt.getVarchar(1);
					((string[]) buf[1])[0] = rslt.getVarchar(2);
					((string[]) buf[2])[0] = rslt.getVarchar(3);
					((bool[]) buf[3])[0] = rslt.wasNull(3);
					return;
			}
		}

		/// <summary>
		/// There is nothing to bind, because the query has no parameters.
		/// </summary>
		public void setParameters( int cursor ,
                                 IFieldSetter stmt ,
                                 Object[] parms )
		{
		}

		private void cursorDefinitions( )
		{
			// The definition is built once on first use and then shared through the static field
			// by every instance.
			if ( def == null )
			   def = new CursorDef[] {
				new CursorDef("P005T2", "SELECT [ConfSist], [UseCod], [ConfVisAct] FROM [ACTCONF10] WHERE [ConfSist] = 'ACT' ORDER BY [UseCod], [ConfSist] ", false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,new Object[] {}, 100,GxCacheFrequency.TIME_TO_TIME ,false,false )
			};
		}
	}

}
