using System;
using System.Windows.Forms;
using Rallato.Common.MVPCore.Commands;
using Rallato.Common.MVPCore.Forms;

namespace Rallato.Common.MVPCore
{
	/// <summary>
	/// A view that a presenter drives; FormView and UserControlView implement it.
	/// </summary>
	public interface IView
	{
		event EventHandler OnInteractionStart;
		event EventHandler<InteractionFinishEventArgs> OnInteractionFinish;
		event ViewActionRequestEventHandler CanFinish;

		object DataContext { get; set; }
		CommandManager CommandManager { get; }

		void FinishRequest();
		DialogResult LaunchRequest(bool isModal, IWin32Window parent = null);
		void LaunchMainRequest();
		ViewSuspendedObject Suspend();
		void Resume();
		DialogResult ShowMessage(string title, string message, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None);
		bool IsDesignTime();
		T GetNestedView<T>() where T : IView;
		object SafeInvoke(Func<object> func);
		object Invoke(Delegate method);
	}
}
