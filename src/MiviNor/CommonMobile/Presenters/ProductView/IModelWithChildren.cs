/*
 * Exposes child rows; covariant, so derived-row models pass as base-row ones.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface;
using MiviNor.Interface;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
	public interface IModelWithChildren<out TRow>
	{
		IEnumerable<TRow> Children { get; }
	}
}
