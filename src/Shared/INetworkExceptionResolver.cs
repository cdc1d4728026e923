/*
 * Decides whether a given exception counts as a network exception.
 */
using System;

namespace Shared
{
    public interface INetworkExceptionResolver
    {
        Boolean checkIfIsNetworkException(Exception exception);
    }
}
