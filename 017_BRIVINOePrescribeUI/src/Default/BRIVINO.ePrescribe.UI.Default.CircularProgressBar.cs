/*
 * Animates a ring of nine dots as a busy spinner. The dots are placed once the control has loaded.
 * A dispatcher timer then rotates the ring while the control is visible and stops when it is
 * hidden or unloaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace BRIVINO.ePrescribe.UI.Default
{
	public partial class CircularProgressBar : UserControl
	{
		private readonly DispatcherTimer animationTimer;

		public CircularProgressBar()
		{
			InitializeComponent();
			// ContextIdle priority lets each tick run only after layout and input work have been
			// handled.
			animationTimer = new DispatcherTimer(DispatcherPriority.ContextIdle, base.Dispatcher);
			animationTimer.Interval = new TimeSpan(0, 0, 0, 0, 75);
		}

		private void Start()
		{
			animationTimer.Tick += HandleAnimationTick;
			animationTimer.Start();
		}

		private void Stop()
		{
			animationTimer.Stop();
			animationTimer.Tick -= HandleAnimationTick;
		}

		private void HandleAnimationTick(object sender, EventArgs e)
		{
			// Each 75 ms tick turns the ring 36°, the same as the 0.2π spacing between dots, so
			// one full turn takes 10 ticks, or 750 ms.
			SpinnerRotate.Angle = (SpinnerRotate.Angle + 36.0) % 360.0;
		}

		private void HandleLoaded(object sender, RoutedEventArgs e)
		{
			PositionDot(C0, Math.PI);
			PositionDot(C1, Math.PI * 1.2);
			PositionDot(C2, Math.PI * 1.4);
			PositionDot(C3, Math.PI * 1.6);
			PositionDot(C4, Math.PI * 1.8);
			PositionDot(C5, Math.PI * 2.0);
			PositionDot(C6, Math.PI * 2.2);
			PositionDot(C7, Math.PI * 2.4);
			PositionDot(C8, Math.PI * 2.6);
		}

		private static void PositionDot(UIElement dot, double angle)
		{
			// The dots sit on a circle of radius 50 centred at (50,50); C0 at π gets Left 50 and
			// Top 0, the top centre.
			dot.SetValue(Canvas.LeftProperty, 50.0 + Math.Sin(angle) * 50.0);
			dot.SetValue(Canvas.TopProperty, 50.0 + Math.Cos(angle) * 50.0);
		}

		private void HandleUnloaded(object sender, RoutedEventArgs e)
		{
			Stop();
		}

		private void HandleVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if ((bool)e.NewValue)
			{
				Start();
			}
			else
			{
				Stop();
			}
		}
	}
}
