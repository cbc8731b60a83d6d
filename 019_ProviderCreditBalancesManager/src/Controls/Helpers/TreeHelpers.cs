using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace ProviderCreditBalancesManager.Controls.Helpers
{
	/// <summary>
	/// This class defines a set of tree helper functions. The class provides methods to find visual
	/// children with a specified name or type and visual/logical parents of a specified type.
	/// </summary>
	public static class TreeHelpers
	{
		#region First Child Of Type

		/// <summary>
		/// This method checks if the specified visual object is of the specified type. If the object
		/// is not of the specified type, then the method iterates through all the visual children of the
		/// object until one is found that's of the specified type.
		/// </summary>
		/// <typeparam name="T">The visual type to be found.</typeparam>
		/// <param name="dependencyObject">The visual object whose visual type needs to be tested.</param>
		/// <returns>Returns the visual child if found, else returns null.</returns>
		public static T GetChildOfType<T>(this DependencyObject dependencyObject) where T : DependencyObject
		{
			if (dependencyObject == null)
			{
				return (null);
			}

			// Depth-first: each child's whole subtree is searched before its next sibling, and the
			// node passed in is not tested itself.
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(dependencyObject); i++)
			{
				DependencyObject child = VisualTreeHelper.GetChild(dependencyObject, i);

				var result = (child as T) ?? GetChildOfType<T>(child);
				if (result != null)
				{
					return (result);
				}
			}

			return (null);
		}

		#endregion First Child Of Type

		#region Parent of Type

		/// <summary>
		/// This method is used to get the parent of the specified dependency object. The method iterates
		/// through the visual tree of the specified object to find a match.
		/// </summary>
		/// <typeparam name="T">The type of the parent that has to be found.</typeparam>
		/// <param name="element">The dependency object that needs to be checked for parent.</param>
		/// <returns>Returns the parent of the specified type, else returns null.</returns>
		public static T GetVisualParent<T>(this DependencyObject element) where T : class
		{
			if (element != null)
			{
				var parent = VisualTreeHelper.GetParent(element);

				// The node passed in is never tested. At the root GetParent returns null, which
				// the recursive call turns into default.
				return ((parent as T) ?? parent.GetVisualParent<T>());
			}

			return (default(T));
		}

		#endregion Parent of Type

		#region Children of Type

		/// <summary>
		/// This method begins exploration of the tree from a visual object and tries
		/// to find visual children of a specified type.
		/// </summary>
		/// <typeparam name="TVisualType">Visual type being searched for.</typeparam>
		/// <param name="depObj">The dependency object from where the visual tree exploration begins.</param>
		/// <param name="name">The name of the visual type being searched.</param>
		/// <returns>Returns the set of visual children of the specified type.</returns>
		public static IEnumerable<TVisualType> GetVisualChildren<TVisualType>(this DependencyObject depObj, string name = null) where TVisualType : DependencyObject
		{
			if (depObj != null)
			{
				// Pre-order walk. A matching node is yielded, and its own descendants are still
				// searched after it, so nested matches are all returned.
				for (int index = 0; index < VisualTreeHelper.GetChildrenCount(depObj); index++)
				{
					DependencyObject child = VisualTreeHelper.GetChild(depObj, index);
					if (child != null && child is TVisualType)
					{
						// A null or whitespace name matches every node of the type. Otherwise Name
						// must match exactly, case-sensitively.
						if (!String.IsNullOrWhiteSpace(name))
						{
							string controlName = child.GetValue(FrameworkElement.NameProperty) as string;

							if (!String.IsNullOrWhiteSpace(controlName) && name.Equals(controlName))
							{
								yield return (TVisualType)child;
							}
						}
						else 
						{
							yield return (TVisualType)child;
						}
					}

					// The walk is lazy and recursive. Callers must not change the visual tree
					// while enumerating it.
					foreach (TVisualType childOfChild in GetVisualChildren<TVisualType>(child, name))
					{
						yield return childOfChild;
					}
				}
			}
		}

		#endregion Children of Type

		#region Logical Children of Type

		/// <summary>
		/// This method begins exploration of the tree from a visual object and tries
		/// to find logical children of a specified type.
		/// </summary>
		/// <typeparam name="T">Type being searched for.</typeparam>
		/// <param name="depObj">The dependency object from where the logical tree exploration begins.</param>
		/// <returns>Returns the set of logical children of the specified type.</returns>
		public static IEnumerable<T> GetLogicalChildren<T>(this DependencyObject depObj) where T : DependencyObject
		{
			if (depObj != null)
			{
				// The logical tree can hold plain objects such as strings. Those can still be
				// yielded if they fit T, but only DependencyObjects are descended into.
				foreach (object rawChild in LogicalTreeHelper.GetChildren(depObj))
				{
					if (rawChild != null && rawChild is T)
					{
						yield return (T)rawChild;
					}

					var depChild = rawChild as DependencyObject;
					if (depChild != null)
					{
						foreach (T childOfChild in GetLogicalChildren<T>(depChild))
						{
							yield return childOfChild;
						}
					}
				}
			}
		}

		#endregion Logical Children of Type

		#region Logical Ancestor of Type

		/// <summary>
		/// This method is used to find the first logical ancestor of the specified type. The method walks
		/// up the logical tree until it finds a match.
		/// </summary>
		/// <typeparam name="T">The type of logicial ancestor being searched for.</typeparam>
		/// <param name="child">The child whose ancestor of the specified type needs to be found.</param>
		/// <returns>Returns the parent of the specified type, else returns null.</returns>
		public static T GetLogicalParent<T>(this DependencyObject child) where T : DependencyObject
		{
			// Walks up the logical tree. The child itself is never tested, and null is returned at
			// the top.
			DependencyObject parent = LogicalTreeHelper.GetParent(child);
			if (parent == null)
			{
				return default(T);
			}

			return ((parent as T) ?? parent.GetLogicalParent<T>());
		}

		#endregion Logical Ancestor of Type
	}
}
