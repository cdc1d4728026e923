/*
 * Model contract that holds a single settable string error code.
 */
using System;

namespace Shared
{
	public interface ICheckAliveModelInspector
	{
		String errorCode { get; set; }
	}

}
