/*
 * Data shapes for video surveillance devices. Each device has an id, name, zone, numeric Tech and
 * Type values, and a list of stream URLs, and VideoSurveillanceDevices wraps a sequence of
 * devices.
 */
using System;
using System.Collections.Generic;

namespace Veltelio
{

    public class VideoSurveillanceDevice
    {
        public Guid DeviceId { get; set; }
        public string Name { get; set; }
        public IList<VideoSurveillanceVideoStream> VideoStreams { get; set; }
        public int Tech { get; set; }
        public Guid ZoneId { get; set; }
        public int Type { get; set; }
    }

    public class VideoSurveillanceVideoStream
    {
        public string Url { get; set; }
    }

    public class VideoSurveillanceDevices
    {
        public IEnumerable<VideoSurveillanceDevice> Devices { get; set; }
    }
}
