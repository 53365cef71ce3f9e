namespace Veltelio.UnityWebService.Client
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ProjectRebuildAdvice
    {

        NotNeeded = 0,

        Recommended = 1,

        Required = 2,

    }
}
