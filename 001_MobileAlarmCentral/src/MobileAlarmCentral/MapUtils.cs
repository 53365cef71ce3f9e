/*
 * Provides stateless math and formatting helpers. Postal codes are left-padded with zeros to four
 * characters, and angles in degrees feed the haversine term between two coordinates.
 */
using System;

namespace MobileAlarmCentral
{
    public static class MapUtils
    {
        public static string FormatPostalCode(string s)
        {
            if (s == null) return null;
            // For example, "47" becomes "0047". An empty string, or one of four or more
            // characters, is returned unchanged.
            switch (s.Length)
            {
                case 1:
                    return "000" + s;
                case 2:
                    return "00" + s;
                case 3:
                    return "0" + s;
                default:
                    return s;
            }
        }

        public static double DegreesToRadians(double angle)
        {
            return Math.PI * angle / 180;
        }

        public static double HaversineDistance(double lat1, double long1, double lat2, double long2)
        {
            double deltaLat = DegreesToRadians(lat2 - lat1);
            double deltaLong = DegreesToRadians(long2 - long1);
            // Returns asin of the square root of the haversine term, in radians from 0 to π/2,
            // with no factor of 2 or radius applied. Min(1, …) stops rounding from pushing the
            // argument above 1, where Asin would give NaN.
            return Math.Asin(Math.Min(1,
                Math.Sqrt(
                    Math.Sin(deltaLat / 2) * Math.Sin(deltaLat / 2) +
                    Math.Cos(DegreesToRadians(lat1)) * Math.Cos(DegreesToRadians(lat2)) *
                    Math.Sin(deltaLong / 2) * Math.Sin(deltaLong / 2))
                ));
        }
    }
}
