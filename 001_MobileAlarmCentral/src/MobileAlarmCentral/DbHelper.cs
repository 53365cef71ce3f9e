using System;
using System.IO;
using System.Threading.Tasks;
using SQLite;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public static class DbHelper
    {
        public static SQLiteAsyncConnection Connection = null;

        /// <summary>
        /// Runs on first use of DbHelper and blocks with Wait() until every table exists. A table
        /// must be created here before it is used. CreateTableAsync only adds tables or columns
        /// that are missing.
        /// </summary>
        static DbHelper()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            // Library sits beside Documents in the iOS layout. On Android the file stays in the
            // personal folder itself.
            string libraryPath = Path.Combine(path, "..", "Library");

            // storeDateTimeAsTicks must stay the same for an existing settings file, or stored
            // DateTime values are read differently.
            Connection = new SQLiteAsyncConnection(Path.Combine(
                Device.RuntimePlatform == Device.Android ? path : libraryPath,
                "settings"), /* storeDateTimeAsTicks */ true);

            // Creates the table to store BasicSetup.
            Connection.CreateTableAsync<BasicSetup>().Wait();
            // Creates the table to store Login.
            Connection.CreateTableAsync<Login>().Wait();
            // Creats the table to store TempLogin.
            Connection.CreateTableAsync<TempLogin>().Wait();

            // Creates the table to store LogEntry.
            Connection.CreateTableAsync<LogEntry>().Wait();
        }

        /// <summary>
        /// Delete all rows of the given table type.
        /// </summary>
        public static Task<int> DeleteAllItemsAsync<T>(this SQLiteAsyncConnection connection)
        {
            // Runs synchronously on a pool thread while holding the connection lock. Returns the
            // number of rows deleted.
            return Task.Factory.StartNew(() =>
            {
                var sqlLiteConnection = connection.GetConnection();

                using (sqlLiteConnection.Lock())
                {
                    return sqlLiteConnection.DeleteAll<T>();
                }
            });
        }

        /// <summary>
        /// Insert or update basic setup.
        /// </summary>
        /// <param name="basicSetup">Basic setup.</param>
        public async static Task InsertOrUpdateBasicSetup(BasicSetup basicSetup)
        {
            // Keyed on the primary key: a row with the same key is replaced whole, not merged.
            await Connection.InsertOrReplaceAsync(basicSetup).ConfigureAwait(false);
        }

        /// <summary>
        /// Delete LogEntry by id.
        /// </summary>
        /// <param name="id">LogEntry id.</param>
        public static void DeleteLogEntry(Guid id) => Task.Run(() => Connection.DeleteAsync<LogEntry>(id));
    }
}
