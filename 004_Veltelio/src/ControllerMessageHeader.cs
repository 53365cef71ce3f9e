/*
 * Parses the raw header block of a message, keeps every entry and pulls out the operation id.
 */
using System;

namespace Veltelio
{
    public class ControllerMessageHeader
    {
        public string[] Headers {get; set;}

        public String OperationId { get; set; }

        public ControllerMessageHeader(string headers)
        {
            // Entries are separated by the BEL character and each has the form "key value". E.g.
            // "oid 42" sets OperationId to "42". Entries without a space are skipped, and if oid
            // appears twice the last one wins.
            Headers = headers.Split(new char[] {'\a'} );
            foreach ( string h in Headers )
            {
                int iPos = h.IndexOf(' ');
                if ( iPos != -1 )
                {
                    string key = h.Substring(0, iPos);
                    if (key.Equals("oid", StringComparison.OrdinalIgnoreCase))
                    {
                        OperationId = h.Substring(iPos + 1).Trim();
                    }
                }
            }
        }

        public override string ToString() => "Operation ID: " + OperationId;
    }
}
