/*
 * Lifecycle model for one box: its 64-bit id, a live weight as a double and a live image as bytes.
 */
using Microsoft.Extensions.Configuration;
using MvvmCross;
using System;

namespace Shared
{
	public interface IOperatorBoxModelInspector : IBaseLifecycleModelInspector
	{
		Int64 BoxId { get; set; }
		Double LiveWeight { get; set; }
		Byte[] LiveImage { get; set; }
	}
}
