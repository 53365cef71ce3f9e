/*
 * Keeps one shared async SQLite connection to a "settings" database in the documents folder,
 * opened by the static constructor on first use. It restores a stored login into App's static
 * state and starts the clients, and it offers delete helpers on that connection.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SQLite;

namespace MobileAlarmCentral.Droid
{
    public static class DbHelper
    {
        public static SQLiteAsyncConnection Connection;
        static DbHelper()
        {
            string dbFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            // In sqlite-net the true argument stores DateTime values as ticks.
            DbHelper.Connection = new SQLiteAsyncConnection(System.IO.Path.Combine(dbFolder, "settings"), true);
        }

        public static async Task<bool> IsUserLoggedInWithVeltelioClientsInitAsync()
        {
            // A token already in memory returns at once; the database is read only while App.Token
            // is null.
            if (App.Token != null)
            {
                return true;
            }
            else
            {
                // Because of ConfigureAwait(false), the App assignments and InitVeltelioClients
                // below may run on a pool thread.
                var login = await Connection.Table<Login>().FirstOrDefaultAsync().ConfigureAwait(false);
                // Only the first Login row is used; an empty table means not logged in.
                if (login != null)
                {
                    App.Login = login;
                    App.Token = new Veltelio.Token(login.Hostname, login.Username, login.Id, login.Secret, login.Site, login.ClientType);

                    // JournalConfig holds a JSON list of journal site entries; empty or null
                    // leaves App.JournalSiteConfig unchanged.
                    if (!string.IsNullOrEmpty(login.JournalConfig))
                    {
                        App.JournalSiteConfig = JsonConvert.DeserializeObject<ICollection<Veltelio.UnityWebService.Client.JournalSiteConfigEntry>>(login.JournalConfig);
                    }

                    App.InitVeltelioClients();
                    return true;
                }
                else
                {
                    LoggingHelper.LogDetails("NOT LOGGED IN");
                    return false;
                }
            }
        }

        public static Task<int> DeleteAllItemsAsync<T>(this SQLiteAsyncConnection connection)
        {
            return Task.Factory.StartNew(() =>
            {
                // The synchronous DeleteAll runs on a pool thread under the connection's lock, so
                // it doesn't interleave with other calls on the same connection.
                var lockedConn = connection.GetConnection();
                using (lockedConn.Lock())
                    return lockedConn.DeleteAll<T>();
            });
        }

        public static void DeleteLogEntry(Guid id)
        {
            // Fire and forget: the caller does not wait, and a failed delete is never observed.
            Task.Run(() => Connection.DeleteAsync<LogEntry>(id));
        }
    }
}
