/*
 * Declares an empty public class that has no members.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.Versioning;
using System.Security;

namespace Wrapper
{
    public class Facade
    {
    }
}
