/*
 * Extends traffic-server parsing with zone-modified, alarm and nudge notifications. Each received
 * message is logged at debug level with the client hash, and the text is then matched on an
 * upper-cased copy. Messages not handled here go to BasicTrafficMessageParser with position -2,
 * which opens its own scope for the same operation id.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Veltelio
{
    public class PocketTrafficMessageParser : BasicTrafficMessageParser
    {
        public PocketTrafficMessageParser()
        {
        }

        ~PocketTrafficMessageParser()
        {
            Console.WriteLine("PocketTrafficMessageParser disposing");
        }

        public override async Task ParseMessageAsync(ControllerClient controllerClient, ControllerMessage message, string strOperation, int iPos)
        {
            using (new Util.OperationContext.DisposableOperationId(message.Header.OperationId))
            {
                if (message.Type == ControllerMessage.Received)
                {
                    controllerClient.ControllerLogger?.LogDebug("[" + controllerClient.ClientHash + "] <<<<< " + message.Value);
                    var message2 = message.Value.ToUpperInvariant();
                    if (message2.StartsWith("ZONE_MODIFIED", StringComparison.Ordinal ))
                    {
                        // Expects "ZONE_MODIFIED <watcher guid> <timestamp> <zone index>", split
                        // on single spaces. Fields that fail to parse leave Guid.Empty,
                        // DateTime.MinValue or 0, and the timestamp is parsed with the current
                        // culture.
                        var parts = message2.Split(' ');
                        var targetWatcherId = Guid.Empty;
                        Guid.TryParse(parts[1], out targetWatcherId);
                        DateTime timestamp;
                        DateTime.TryParse(parts[2], out timestamp);
                        int zoneIndex;
                        int.TryParse(parts[3], out zoneIndex);
                        ProjectData.Global.SignalClientDeviceZoneModified(new ZoneModifiedEventArgs(targetWatcherId, zoneIndex, timestamp, message.Header.OperationId));
                    }
                    else if( message2.StartsWith( "ALARM ", StringComparison.Ordinal ) )
                    {
                        // Words are taken from the original text, and empty entries are dropped,
                        // so repeated spaces are harmless.
                        var args = (
                                      from p in message.Value.Substring( "ALARM ".Length ).Split( ' ' )
                                      where !string.IsNullOrWhiteSpace( p )
                                      select p
                                   ).ToList();
                        // All four of table type, guid, alarm type code and state code must parse,
                        // as in "ALARM 1 <guid> 2 3". Otherwise the alarm is ignored.
                        if( args.Count >= 4
                         && args[0].TryParseInvariantInt( out int tableType1 )
                         && Guid.TryParse( args[1], out Guid guid )
                         && args[2].TryParseInvariantInt( out int alarmTypeCode1 )
                         && args[3].TryParseInvariantInt( out int alarmStateCode1 ) )
                        {
                            ( ( TrafficServerClient )controllerClient ).OnAlarmReceived( ( GuidType )tableType1, guid, ( Veltelio.UnityWebService.Client.AlarmTypeCodes )alarmTypeCode1, ( Veltelio.UnityWebService.Client.AlarmStateCodes )alarmStateCode1 );
                        }
                    }
                    else if (message2.StartsWith("NudgeEventChangedNotification".ToUpper(), StringComparison.Ordinal))
                    {
                        ((TrafficServerClient)controllerClient).OnEventReceived(DateTime.Now, "NudgeEventChangedNotification " + message.Header.OperationId, message.Value);
                    }
                    else await base.ParseMessageAsync(controllerClient, message, string.Empty, -2).ConfigureAwait(false);
                }
            }
        } 
    }
}
