/*
 * Serves as the base for the Ninject factories. Each instance owns its own kernel, Configure fills
 * that kernel on the first Make call only, and every Make then resolves T from it.
 */
using Ninject;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories
{
	public abstract class NinjectFactory<T> : Brivino.Core.IFactory<T>
	{
		protected readonly StandardKernel Kernel;
		private bool configured;

		protected NinjectFactory()
		{
			Kernel = new StandardKernel();
			configured = false;
		}

		public T Make()
		{
			PrepareFactory();
			return Kernel.Get<T>();
		}

		protected abstract void Configure();

		protected void PrepareFactory()
		{
			if (!configured)
			{
				Configure();
				configured = true;
			}
		}
	}
}
