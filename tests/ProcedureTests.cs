/*
 * Runs the generated procedures against one shared database, reached through
 * GX_CONNECTION_DEFAULT. xUnit builds a new instance for each test. Its constructor loads the data
 * stores into a fresh context and empties five tables, and Dispose closes the context's
 * connections, which drops any work that was not committed. Sql uses a connection of its own for
 * setting up rows and for checking them, so a check sees only what a procedure has committed.
 */
using System;
using System.Globalization;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Programs;
using GeneXus.Utils;
using MySqlConnector;
using Xunit;

// The tests share one database: they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Intranetu8.Tests
{
	public class ProcedureTests : IDisposable
	{
		// As the web application does: a context with its data stores, the logged-in user in the session.
		private readonly GxContext context = new GxContext();

		/// <summary>
		/// The tables are emptied before each test rather than after it, so the rows of a failed
		/// test stay until the next test starts.
		/// </summary>
		public ProcedureTests()
		{
			DataStoreUtil.LoadDataStores(context);
			Sql("DELETE FROM [ACTCONF10]; DELETE FROM [ORGANIGRAMA]; DELETE FROM [TABLERO]; DELETE FROM [TABLEROPERMISO]; DELETE FROM [ACTIVIDAD]");
		}

		public void Dispose() => context.CloseConnections();

		/// <summary>
		/// Each call opens and disposes its own connection, and each statement commits on its own.
		/// It returns the first column of the first row, or null when there is none.
		/// </summary>
		private static object Sql(string sql)
		{
			using var connection = new MySqlConnection(Environment.GetEnvironmentVariable("GX_CONNECTION_DEFAULT"));
			connection.Open();
			return new MySqlCommand(sql, connection).ExecuteScalar();
		}

		/// <summary>
		/// The procedures read the logged-in user from this session key, as the login page sets it.
		/// </summary>
		private void LogIn(string user) => context.GetSession().Set("SES_CODIGO_USUARIO", user);

		/// <summary>
		/// Matches the day/month/two-digit year form that the procedures write to the session.
		/// </summary>
		private static string Date(DateTime date) => date.ToString("dd/MM/yy", CultureInfo.InvariantCulture);

		[Fact]
		public void PageHeaderEncodesTextAndSkipsEmptyLinks()
		{
			// In the expected HTML, "&" and "<b>" come out as entities, and the entry "Vacío",
			// whose link is empty, has no list item.
			new prc_seg_gettitulo(context).execute("Tareas & pendientes", "<b>", "Actividades", "wbp_act.aspx?a=1&b=2", "Vacío", "", "", "", "", "", "", "", "", "", "", "", "Tablero", out string html);
			Assert.Equal("<section class=\"content-header\">      <h1>Tareas &amp; pendientes        <small>&lt;b&gt;</small>      </h1>"
				+ "      <ol class=\"breadcrumb\">        <li><a href=\"wbp_seg_appweb.aspx\"><i class=\"fa fa-dashboard\"></i> Inicio</a></li>"
				+ "        <li><a href=\"wbp_act.aspx?a=1&amp;b=2\">Actividades</a></li>        <li class=\"active\">Tablero</li>      </ol></section>", html);
		}

		[Fact]
		public void WindowScriptBindsButtonAndWindow()
		{
			new prc_act_script_ventana(context).execute("btnUsuarios", "divUsuarios", out string js);
			Assert.StartsWith("<script>  var div = document.getElementById('divUsuarios');var but = document.getElementById('btnUsuarios');", js);
			Assert.EndsWith("</script>", js);
		}

		[Fact]
		public void DateFormatScriptComesFromTheMainProcedure()
		{
			new prc_get_formt_fecha(context).execute("FECHA_DESDE", out string script);
			Assert.StartsWith("<script>  var input = document.getElementById('FECHA_DESDE');$(input).datepicker(", script);
			Assert.Contains("format: 'dd/mm/yyyy'", script);
			Assert.EndsWith("</script>", script);
		}

		[Theory]
		[InlineData("S")]
		[InlineData("M")]
		[InlineData("A")]
		public void PeriodStartsOnTheFirstDayOfTheWeekMonthOrYear(string confVisAct)
		{
			// The rows for user 'otro' and for module 'RRHH' must not affect the result. Only the
			// ACT row of 'ana' counts.
			Sql($"INSERT INTO [ACTCONF10] VALUES ('ACT', 'ana', '{confVisAct}'), ('ACT', 'otro', 'X'), ('RRHH', 'ana', 'M')");
			LogIn("ana");
			new prc_retornarconfiguracionfechaactividades(context).execute();
			DateTime today = DateTime.Today;
			// A week starts on Sunday. If today is Wednesday, DayOfWeek is 3, so the start is
			// today minus 3 days. The month gives day 1, and any other value gives 1 January.
			string start = confVisAct switch {
				"S" => Date(today.AddDays(-(int)today.DayOfWeek)),
				"M" => Date(new DateTime(today.Year, today.Month, 1)),
				_ => "01/01/" + today.Year
			};
			Assert.Equal(start, context.GetSession().Get("SES_TARE_ACT_FECHA"));
			Assert.Equal(Date(today), context.GetSession().Get("SES_TARE_ACT_FECHA_HASTA"));
		}

		[Theory]
		[InlineData("pedro")]
		[InlineData("otro")]
		public void NoPeriodForAUserWithoutRowOrWithAnotherValue(string user)
		{
			// 'pedro' has no row and 'otro' has the value 'X'. Both must clear the date that was
			// already in the session.
			Sql("INSERT INTO [ACTCONF10] VALUES ('ACT', 'ana', 'M'), ('ACT', 'otro', 'X')");
			LogIn(user);
			context.GetSession().Set("SES_TARE_ACT_FECHA", "01/01/20");
			new prc_retornarconfiguracionfechaactividades(context).execute();
			Assert.Equal("", context.GetSession().Get("SES_TARE_ACT_FECHA"));
			Assert.Equal("", context.GetSession().Get("SES_TARE_ACT_FECHA_HASTA"));
		}

		[Fact]
		public void CollaboratorsOfABossComeFromTheStoredProcedure()
		{
			// 'max' belongs to another boss. The expected list is eva then luis, not the order of
			// the inserts.
			Sql("INSERT INTO [ORGANIGRAMA] VALUES ('jefe', 'luis'), ('jefe', 'eva'), ('otro', 'max')");
			new prc_act_lista_mis_colaboradores(context).execute("jefe", out GxSimpleCollection<string> codes);
			Assert.Equal("[\"eva\",\"luis\"]", codes.ToJSonString(false));
			Assert.Equal("[\"eva\",\"luis\"]", context.GetSession().Get("SES_colab_OrgCUseCod"));
		}

		[Fact]
		public void ABossWithoutCollaboratorsGetsAnEmptyList()
		{
			new prc_act_lista_mis_colaboradores(context).execute("nadie", out GxSimpleCollection<string> codes);
			Assert.Equal(0, codes.Count);
			Assert.Equal("[]", context.GetSession().Get("SES_colab_OrgCUseCod"));
		}

		[Fact]
		public void PermittedUsersAreTheCollaboratorsThenTheUser()
		{
			Sql("INSERT INTO [ORGANIGRAMA] VALUES ('jefe', 'luis')");
			LogIn("jefe");
			// The user comes after their collaborators.
			new prc_act_lista_usuario_permitidos(context).execute(7, out GxSimpleCollection<string> codes);
			Assert.Equal("[\"luis\",\"jefe\"]", codes.ToJSonString(false));
		}

		/// <summary>
		/// Board 7 lists jefe, luis (with a NULL email) and extra, and has luis as its owner. Board
		/// 8's rows must not appear in board 7's results.
		/// </summary>
		private void Board()
		{
			Sql("INSERT INTO [ORGANIGRAMA] VALUES ('jefe', 'luis');"
				+ "INSERT INTO [TABLEROPERMISO] VALUES (7, 'luis', NULL, 'Luis Paz'), (7, 'jefe', 'j@x.org', 'Jefe Uno'), (7, 'extra', 'e@x.org', 'Extra'), (8, 'luis', 'l@x.org', 'Luis Paz');"
				+ "INSERT INTO [TABLERO] VALUES (7, 'luis', 'l@x.org', 'Luis P.'), (8, 'jefe', 'j@x.org', 'Jefe')");
			LogIn("jefe");
		}

		[Fact]
		public void PermissionsOfTheBoardForTheUserAndCollaboratorsThenTheOwner()
		{
			Board();
			// jefe is the user and luis a collaborator, so both come from the permissions, with
			// luis's NULL email read as "". extra is neither, so it is left out. The owner luis
			// then follows with the name and email from TABLERO.
			new prc_act_usuario_permitidos_tablero(context).execute(7, out GXBaseCollection<Sdtsdt_act_usuario> users);
			Assert.Equal("[{\"Usuario\":\"jefe\",\"Usuario_nombre\":\"Jefe Uno\",\"Usuario_email\":\"j@x.org\",\"Usuario_html\":\"\",\"Usuario_nuevo\":false},"
				+ "{\"Usuario\":\"luis\",\"Usuario_nombre\":\"Luis Paz\",\"Usuario_email\":\"\",\"Usuario_html\":\"\",\"Usuario_nuevo\":false},"
				+ "{\"Usuario\":\"luis\",\"Usuario_nombre\":\"Luis P.\",\"Usuario_email\":\"l@x.org\",\"Usuario_html\":\"\",\"Usuario_nuevo\":false}]", users.ToJSonString(false));
		}

		[Fact]
		public void AnOwnerOutsideTheListIsLeftOut()
		{
			Board();
			// The owner is now 'extra', who is not a permitted user, so only the two permission
			// entries remain.
			Sql("UPDATE [TABLERO] SET [TABL_USUARIO] = 'extra' WHERE [TABL_ID] = 7");
			new prc_act_usuario_permitidos_tablero(context).execute(7, out GXBaseCollection<Sdtsdt_act_usuario> users);
			Assert.Equal(2, users.Count);
			Assert.Equal("jefe", users.Item(1).gxTpr_Usuario);
			Assert.Equal("luis", users.Item(2).gxTpr_Usuario);
		}

		[Fact]
		public void DataProviderCopiesThePermittedUsers()
		{
			Board();
			new prc_act_usuario_permitidos_tablero(context).execute(7, out GXBaseCollection<Sdtsdt_act_usuario> expected);
			new dtp_act_cargar_usuarios(context).execute(7, out GXBaseCollection<Sdtsdt_act_usuario> users);
			Assert.Equal(3, users.Count);
			// The copies are new objects with the same values.
			Assert.NotSame(expected.Item(1), users.Item(1));
			Assert.Equal(expected.ToJSonString(false), users.ToJSonString(false));
		}

		[Fact]
		public void ElapsedTimesAreCommittedForOtherConnections()
		{
			// Activity 1 runs from 08:00 to 09:30, which is 90 minutes. Activity 2 has no end, so
			// its time must stay NULL. Sql reads through its own connection, so the 90 is visible
			// only because the procedure committed.
			Sql("INSERT INTO [ACTIVIDAD] VALUES (1, '2026-12-01 08:00', '2026-12-01 09:30', NULL), (2, '2026-12-01 10:00', NULL, NULL)");
			new prc_completardatos_actividades(context).execute();
			Assert.Equal(90L, Convert.ToInt64(Sql("SELECT [ActTiempo] FROM [ACTIVIDAD] WHERE [ActId] = 1")));
			Assert.Equal(DBNull.Value, Sql("SELECT [ActTiempo] FROM [ACTIVIDAD] WHERE [ActId] = 2"));
		}
	}
}
