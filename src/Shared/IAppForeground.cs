/*
 * Reports whether an app package is in the foreground, with a default package name.
 */
using System;
namespace Shared
{
    public interface IAppForeground
    {
        Boolean IsAppForeground(String package = "mivalin");
    }
}
