/* Stands in for the GeneXus .NET runtime (GxClasses), namespaces GeneXus.Data and GeneXus.Data.NTier:
   the data stores and the cursors of the generated procedures. The database behind them is MariaDB in its
   MSSQL mode (see mariadb.sh), reached through MySqlConnector; a data store's connection string is read
   from the environment variable GX_CONNECTION_<DATA STORE NAME>, e.g. GX_CONNECTION_DEFAULT. */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using GeneXus.Application;
using GeneXus.Utils;
using MySqlConnector;
namespace GeneXus.Data {
   public interface IGxDataStore
   {
      string Id { get; }

      MySqlCommand CreateCommand( string stmt );

      void Commit( );

      void Close( );
   }

   /* One connection with its transaction, opened at the first statement; work stays once Commit commits it. */
   public class GxDataStore : IGxDataStore
   {
      public GxDataStore( string id )
      {
         Id = id;
         setting = "GX_CONNECTION_" + id.ToUpperInvariant();
         connectionString = Environment.GetEnvironmentVariable(setting);
      }

      public string Id { get; }

      public MySqlCommand CreateCommand( string stmt )
      {
         if ( connection == null )
         {
            if ( connectionString == null )
            {
               throw new InvalidOperationException("Data store " + Id + ": " + setting + " is not set");
            }
            connection = new MySqlConnection(connectionString);
            connection.Open();
            transaction = connection.BeginTransaction();
         }
         return new MySqlCommand(stmt, connection, transaction);
      }

      public void Commit( )
      {
         if ( transaction != null )
         {
            transaction.Commit();
            transaction = connection.BeginTransaction();
         }
      }

      /* What was not committed is rolled back. */
      public void Close( )
      {
         transaction?.Dispose();
         connection?.Dispose();
         transaction = null;
         connection = null;
      }

      private readonly string setting ;
      private readonly string connectionString ;
      private MySqlConnection connection ;
      private MySqlTransaction transaction ;
   }

   /// <summary>
   /// Empty in this stub; in the GeneXus runtime this class carries the SQL Server support of a
   /// data store.
   /// </summary>
   public class GxSqlServer
   {
   }

   public class GxDbmsUtils
   {
      public GxDbmsUtils( GxSqlServer dbms )
      {
      }

      /* The values as SQL literals between prefix and postfix: "[X] IN (" 'a', 'b' ")". */
      public string ValueList( GxSimpleCollection<string> values ,
                               string prefix ,
                               string postfix )
      {
         string[] literals = new string[values.Count];
         for ( int i = 1 ; i <= values.Count ; i++ )
         {
            literals[i - 1] = "'" + values.Item(i).Replace("'", "''") + "'";
         }
         return prefix + string.Join(", ", literals) + postfix;
      }
   }

}

namespace GeneXus.Data.NTier {
   public class DataStoreUtil
   {
      /* The data stores of the Intranetu8 model. */
      public static void LoadDataStores( IGxContext context )
      {
         foreach ( string id in new string[] {"Default", "AFPrivado"} )
         {
            ((GxContext)context).AddDataStore(new GxDataStore(id));
         }
      }
   }

   public class GxErrorMask
   {
      public const int GX_NOMASK = 0;
      public const int GX_MASKLOOPLOCK = 8;
   }

   public class GxCacheFrequency
   {
      public const int OFF = 0;
      public const int TIME_TO_TIME = 2;
   }

   public interface IFieldGetter
   {
      string getVarchar( int id );

      long getLong( int id );

      bool wasNull( int id );
   }

   public interface IFieldSetter
   {
      void SetParameter( int id ,
                         object value );
   }

   public interface IDataStoreHelper
   {
      ICursor[] getCursors( );

      void getResults( int cursor ,
                       IFieldGetter rslt ,
                       Object[] buf );

      void setParameters( int cursor ,
                          IFieldSetter stmt ,
                          Object[] parms );

      string getDataStoreName( );

      Object[] getDynamicStatement( int cursor ,
                                    IGxContext context ,
                                    Object[] dynConstraints );
   }

   public class DataStoreHelperBase
   {
      public string getDataStoreName( )
      {
         return "Default";
      }

      /* A cursor whose conditions depend on values gives { statement, short[] with 1 for each parameter left out }. */
      public virtual Object[] getDynamicStatement( int cursor ,
                                                   IGxContext context ,
                                                   Object[] dynConstraints )
      {
         return null;
      }

      protected void AddWhere( StringBuilder cmdBuffer ,
                               string cond )
      {
         cmdBuffer.Append(cmdBuffer.Length == 0 ? " WHERE " : " and ").Append(cond);
      }
   }

   public class CursorDef
   {
      /// <summary>
      /// This stub keeps only the statement and the parameter definitions and drops the name, error
      /// mask, block size and the other arguments, which the GeneXus runtime keeps with the
      /// definition.
      /// </summary>
      public CursorDef( string name ,
                        string stmt ,
                        bool currentOf ,
                        int errMask ,
                        bool hold ,
                        IDataStoreHelper parent ,
                        Object[] parmdefs ,
                        int blockSize ,
                        int cachingCategory ,
                        bool hasNested ,
                        bool isForFirst )
      {
         this.stmt = stmt;
         this.parmdefs = parmdefs;
      }

      /// <summary>
      /// Here too, only the statement and the parameter definitions are kept.
      /// </summary>
      public CursorDef( string name ,
                        string stmt ,
                        int errMask ,
                        Object[] parmdefs ,
                        int blockSize )
      {
         this.stmt = stmt;
         this.parmdefs = parmdefs;
      }

      internal readonly string stmt ;
      /* Each { name, SqlDbType, length, decimals }. */
      internal readonly Object[] parmdefs ;
   }

   public interface ICursor
   {
      CursorDef Def { get; }
   }

   public class Cursor : ICursor
   {
      public Cursor( CursorDef def )
      {
         Def = def;
      }

      public CursorDef Def { get; }
   }

   public class ForEachCursor : Cursor
   {
      public ForEachCursor( CursorDef def ) : base(def)
      {
      }

   }

   public interface IDataStoreProvider
   {
      void execute( int cursor );

      void execute( int cursor ,
                    Object[] parms );

      int getStatus( int cursor );

      void readNext( int cursor );

      void close( int cursor );

      void dynParam( int cursor ,
                     Object[] dynConstraints );

      DateTime serverNow( );
   }

   /* Runs a helper's cursors on its data store: each statement as written, with its parameters. Status 101: no (more) rows. */
   public class DataStoreProvider : IDataStoreProvider
   {
      public DataStoreProvider( IGxContext context ,
                                IDataStoreHelper helper ,
                                Object[][] buffers )
      {
         this.context = context;
         this.helper = helper;
         this.buffers = buffers;
         cursors = helper.getCursors();
         dataStore = context.GetDataStore(helper.getDataStoreName());
         readers = new MySqlDataReader[cursors.Length];
         status = new int[cursors.Length];
         dynConstraints = new Object[cursors.Length][];
      }

      public void execute( int cursor )
      {
         execute(cursor, new Object[] {});
      }

      /* A statement that is only a procedure's name calls that procedure; its parameters come back through getResults. */
      public void execute( int cursor ,
                           Object[] parms )
      {
         close(cursor);
         CursorDef def = cursors[cursor].Def;
         string stmt = def.stmt;
         if ( dynConstraints[cursor] != null )
         {
            Object[] dynamic = helper.getDynamicStatement(cursor, context, (Object[])dynConstraints[cursor][0]);
            stmt = (string)dynamic[0];
            parms = ((short[])dynamic[1]).Select(skip => (object)skip).Concat(parms).ToArray();
         }
         MySqlCommand command = dataStore.CreateCommand(stmt);
         bool call = ! stmt.Contains(' ');
         if ( call )
         {
            command.CommandType = CommandType.StoredProcedure;
         }
         helper.setParameters(cursor, new FieldSetter(command, def.parmdefs, call), parms);
         if ( call )
         {
            command.ExecuteNonQuery();
            status[cursor] = 101;
            if ( command.Parameters.Count > 0 )
            {
               helper.getResults(cursor, new FieldGetter(id => command.Parameters[id - 1].Value), buffers[cursor]);
               status[cursor] = 0;
            }
         }
         else
         {
            readers[cursor] = command.ExecuteReader();
            readNext(cursor);
         }
      }

      public int getStatus( int cursor )
      {
         return status[cursor];
      }

      public void readNext( int cursor )
      {
         MySqlDataReader reader = readers[cursor];
         status[cursor] = 101;
         if ( reader.Read() )
         {
            helper.getResults(cursor, new FieldGetter(id => reader.GetValue(id - 1)), buffers[cursor]);
            status[cursor] = 0;
         }
      }

      public void close( int cursor )
      {
         readers[cursor]?.Dispose();
         readers[cursor] = null;
      }

      public void dynParam( int cursor ,
                            Object[] dynConstraints )
      {
         this.dynConstraints[cursor] = dynConstraints;
      }

      public DateTime serverNow( )
      {
         using ( MySqlCommand command = dataStore.CreateCommand("SELECT CURRENT_TIMESTAMP") )
         {
            return (DateTime)command.ExecuteScalar();
         }
      }

      private readonly IGxContext context ;
      private readonly IDataStoreHelper helper ;
      private readonly Object[][] buffers ;
      private readonly ICursor[] cursors ;
      private readonly IGxDataStore dataStore ;
      private readonly MySqlDataReader[] readers ;
      private readonly int[] status ;
      private readonly Object[][] dynConstraints ;
   }

   class FieldSetter : IFieldSetter
   {
      public FieldSetter( MySqlCommand command ,
                          Object[] parmdefs ,
                          bool call )
      {
         this.command = command;
         this.parmdefs = parmdefs;
         this.call = call;
      }

      /* A procedure's parameters are bound as SQL Server binds them: input and output. */
      public void SetParameter( int id ,
                                object value )
      {
         MySqlParameter parameter = new MySqlParameter((string)((Object[])parmdefs[id - 1])[0], value);
         parameter.Direction = call ? ParameterDirection.InputOutput : ParameterDirection.Input;
         command.Parameters.Add(parameter);
      }

      private readonly MySqlCommand command ;
      private readonly Object[] parmdefs ;
      private readonly bool call ;
   }

   class FieldGetter : IFieldGetter
   {
      public FieldGetter( Func<int, object> value )
      {
         this.value = value;
      }

      /* Null reads as "" and 0, as in GeneXus; wasNull tells it apart. */
      public string getVarchar( int id )
      {
         return wasNull(id) ? "" : Convert.ToString(value(id), CultureInfo.InvariantCulture);
      }

      public long getLong( int id )
      {
         return wasNull(id) ? 0 : Convert.ToInt64(value(id), CultureInfo.InvariantCulture);
      }

      public bool wasNull( int id )
      {
         object v = value(id);
         return v == null || v is DBNull;
      }

      private readonly Func<int, object> value ;
   }

}

namespace GeneXus.Data.NTier.ADO {
   /* Named by the procedures' using directives only. */
}
