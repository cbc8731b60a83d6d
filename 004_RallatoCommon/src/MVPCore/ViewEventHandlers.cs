namespace Rallato.Common.MVPCore
{
	public delegate void ViewEventHandler(object sender, ViewEventArgs e);

	public delegate void ViewEventHandler<T>(object sender, ViewEventArgs<T> e);

	public delegate void ViewActionRequestEventHandler(object sender, ViewActionRequestEventArgs e);

	public delegate void ViewActionRequestEventHandler<T>(object sender, ViewActionRequestEventArgs<T> e);
}
