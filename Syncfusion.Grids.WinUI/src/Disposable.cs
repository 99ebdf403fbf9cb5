using System;

namespace Syncfusion.UI.Xaml.Grids.Collections
{
	/// <summary>
	/// Base class with the usual <see cref="IDisposable"/> pattern.
	/// </summary>
	public abstract class Disposable : IDisposable
	{
		/// <summary>
		/// Releases the resources of this object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases the resources of this object.
		/// </summary>
		/// <param name="disposing">True when called from <see cref="Dispose()"/>.</param>
		protected virtual void Dispose(bool disposing)
		{
		}
	}
}
