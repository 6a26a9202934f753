// Stand-in of the host's proxy runtime (namespaces Autodesk.Revit.Proxy.Runtime, .Exceptions and
// ColorProxy), written from Module1's calls only.
using System;

namespace Autodesk.Revit.Proxy.Runtime
{
    /// <summary>Wraps a native address; Owned tells whether the proxy is to release it.</summary>
    public unsafe abstract class NativeProxy
    {
        protected NativeProxy(void* pNativeObj, bool owned)
        {
            NativeAddress = (long)pNativeObj;
            Owned = owned;
        }
        protected long NativeAddress { get; }
        public bool Owned { get; }
    }

    /// <summary>AllowNull and eUseNullAsNative are one value: a null argument becomes a null pointer.</summary>
    public enum ManagedProxyToNativeOption
    {
        AllowNull = 0,
        eUseNullAsNative = AllowNull,
        eThrowOnNull = 1,
    }

    public class ManagedProxyToNativeParameter
    {
        public ManagedProxyToNativeParameter(ManagedProxyToNativeOption option, string argName)
        {
            Option = option;
            ArgName = argName;
        }
        public ManagedProxyToNativeOption Option { get; }
        public string ArgName { get; }
        public override string ToString() => "The argument " + ArgName + " cannot be null.";
    }
}

namespace Autodesk.Revit.Proxy.Exceptions
{
    public class FunctionIdProxy
    {
        public FunctionIdProxy(string file, int line, string function)
        {
            File = file;
            Line = line;
            Function = function;
        }
        public string File { get; }
        public int Line { get; }
        public string Function { get; }
    }

    /// <summary>An ArgumentNullException that names the argument and where the check was made.</summary>
    public class ArgumentNullExceptionProxy : ArgumentNullException
    {
        public ArgumentNullExceptionProxy(FunctionIdProxy functionId, string argumentName, string message) : base(argumentName, message)
        {
            FunctionId = functionId;
        }
        public FunctionIdProxy FunctionId { get; }
    }
}

namespace Autodesk.Revit.Proxy.DB
{
    /// <summary>A colour held as one native uint.</summary>
    public class ColorProxy
    {
        readonly uint color;
        public ColorProxy(uint color) { this.color = color; }
        public uint getAColor() => color;
    }
}
