#pragma warning disable // Disable all warnings

namespace Veltelio.UnityWebService.Client
{
    using System = global::System;

    /// <summary>
    /// A file answer (an image or a picture); the body is read in full, so the response is
    /// already closed.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public partial class FileResponse
    {
        public System.IO.Stream Stream { get; private set; }

        public FileResponse(System.IO.Stream stream)
        {
            Stream = stream;
        }
    }

}

#pragma warning restore
