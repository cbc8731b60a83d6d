/*
 * Provides a base for settings panels whose properties mirror fields of a theme held by a filter
 * theme service. Properties marked with ThemePropertyAttribute are copied from a theme into the
 * view model by ApplyTheme, and back into a theme when the service raises BuildTheme. Properties
 * are matched by reflection, using the attribute's name or the property's own name. Changing such
 * a property outside theme application tells the service to switch to a modified theme. AllErrors
 * flattens the validation errors of every property into one list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;

using Rallato.Common;
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Rallato.Controls.WPF.MVVM;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;

namespace Report.Common.ViewModels.NonGeneric
{

	/// <summary>
	/// Closes the generic base over IThemeEngineTheme so that derived panels need no type argument.
	/// </summary>
	public abstract class SettingsSelectionBaseViewModel : ViewModels.SettingsSelectionBaseViewModel<IThemeEngineTheme>
	{
		public SettingsSelectionBaseViewModel( IFilterThemeService<IThemeEngineTheme> themeService ) : base( themeService ) {}

		public SettingsSelectionBaseViewModel( IFilterThemeService themeService ) : base( themeService ) {}
	}

}

namespace Report.Common.ViewModels
{

	public abstract class SettingsSelectionBaseViewModel<TTheme> : BaseViewModel
		where TTheme : class, IThemeEngineTheme
	{

		#region Delegates

		/// <summary>
		/// Kept in its non-generic form; ThemeService casts it to the generic interface and yields
		/// null if the service does not implement that interface.
		/// </summary>
		private readonly IFilterThemeService _themeService;

		#endregion

		#region .ctor

		protected SettingsSelectionBaseViewModel( IFilterThemeService themeService )
		{
			AllErrors = new ObservableCollection<string>();

			_themeService = themeService;
			// Weak subscriptions keep the service from holding this view model alive; a null
			// service leaves the panel without theme events.
			if ( _themeService != null )
			{
				//register events
				WeakEventManager<IFilterThemeService, ThemeChagedEventArgs>.AddHandler(
					themeService, nameof(IFilterThemeService.ThemeChanged),
					( s, e ) => OnThemeChanged( e ) );

				WeakEventManager<IFilterThemeService, BuildThemeEventArgs>.AddHandler(
					themeService, nameof(IFilterThemeService.BuildTheme),
					( s, e ) => OnBuildTheme( e ) );
			}
		}

		#endregion

		#region Properties

		public ObservableCollection<string> AllErrors { get; private set; }

		public bool IsCanada => BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada;

		protected IFilterThemeService<TTheme> ThemeService => _themeService as IFilterThemeService<TTheme>;

		/// <summary>
		/// Set only while ApplyTheme runs, so setters called during theme application do not mark
		/// the theme as modified, and a nested ApplyTheme is skipped.
		/// </summary>
		protected bool IsThemeApplying { get; set; }

		#endregion

		#region Methods

		protected override void OnErrorsChanged( string propertyName )
		{
			base.OnErrorsChanged( propertyName );

			// The list is rebuilt from scratch on every change, so it reflects all current errors
			// and never keeps stale ones.
			AllErrors.Clear();
			if ( Errors.Any() )
			{
				Errors.SelectMany( e => e.Value ).ForEach( e => AllErrors.Add( e ) );
			}
		}

		protected override void SetValue<T>( ref T field, T value, [CallerMemberName] string propertyName = null )
		{
			// Each plain SetValue call looks up the caller's property by reflection to decide
			// whether it is theme-related. The caller name must therefore be a public property of
			// the runtime type; otherwise GetProperty returns null and Attribute.IsDefined throws.
			bool isThemeRelated = Attribute.IsDefined( GetType().GetProperty( propertyName ), typeof(ThemePropertyAttribute) );
			SetValue( ref field, value, isThemeRelated, propertyName );
		}

		protected void SetValue<T>( ref T field, T value, bool isThemeRelated, [CallerMemberName] string propertyName = null )
		{
			// Equality is checked before the base call because the field already holds the new
			// value afterwards.
			bool isChanged = !EqualityComparer<T>.Default.Equals( field, value );
			base.SetValue( ref field, value, propertyName );

			// Only a real change to a theme property made outside ApplyTheme switches the service
			// to its modified theme.
			if ( isThemeRelated && !IsThemeApplying && isChanged )
			{
				//Switch to Changed theme
				_themeService?.CurrentToModified();
			}
		}

		protected virtual void OnThemeChanged( ThemeChagedEventArgs e )
		{
			// Events that merely switch to the modified theme are ignored, and the panel's values
			// are left as they are.
			if ( !e.IsChangedToModified )
			{
				ITheme prevTheme = e.PrevTheme as ITheme;
				// Moving from a standard theme to a theme based on some other theme does not
				// reapply values. A based-on theme whose base is the previous theme, or one with
				// no base, is applied.
				if ( prevTheme?.ThemeType == EThemeType.StandardTheme
					 && e.Theme is IBasedOnTheme theme
					 && theme.BasedOn != null && theme.BasedOn != e.PrevTheme )
				{
					return;
				}

				ApplyTheme( e.Theme as TTheme );
			}
		}

		protected virtual void OnBuildTheme( BuildThemeEventArgs e )
		{
			// Themes of another type are left untouched; otherwise this panel writes its values
			// into the theme being built.
			if ( e.Theme is TTheme theme )
			{
				UpdateTheme( theme );
			}
		}

		protected void ApplyTheme()
		{
			// Tries the non-generic service first, then the generic view of the same service; with
			// no service, ApplyThemeAction receives null.
			TTheme theme = _themeService?.GetCurrent() as TTheme ?? ThemeService?.GetCurrent();
			ApplyTheme( theme );
		}

		protected void ApplyTheme( TTheme theme )
		{
			// A call made while a theme is already being applied returns at once, and the finally
			// block clears the flag even if application throws.
			if ( IsThemeApplying )
			{
				return;
			}

			try
			{
				IsThemeApplying = true;

				ApplyThemeAction( theme );
			}
			finally
			{
				IsThemeApplying = false;
			}
		}

		protected virtual void ApplyThemeAction( TTheme theme )
		{
			foreach ( PropertyInfo property in GetThemeRelatedProperties() )
			{
				string themePropertyName = GetThemePropertyName( property );

				// When the theme lacks the named property or the view model property cannot be
				// set, the property is skipped with a console message, so one mismatch does not
				// stop the others.
				if ( !ReflectionPropertiesHelper.TryGetProperty<object>( theme, themePropertyName, out var value )
					 || !ReflectionPropertiesHelper.TrySetProperty( this, property.Name, value ) )
				{
					Console.WriteLine( "[E] Cannot Apply ViewModel property " + property.Name );
				}
			}
		}

		protected virtual void UpdateTheme( TTheme theme )
		{
			foreach ( PropertyInfo property in GetThemeRelatedProperties() )
			{
				string themePropertyName = GetThemePropertyName( property );
				// Reads each marked property through its getter, so computed properties are
				// written into the theme too.
				if ( !ReflectionPropertiesHelper.TrySetProperty( theme, themePropertyName, property.GetValue( this, null ) ) )
				{
					Console.WriteLine( "[E] Cannot update Theme property " + property.Name );
				}
			}
		}

		private IEnumerable<PropertyInfo> GetThemeRelatedProperties()
		{
			return GetType().GetProperties()
							.Where( p => p.IsDefined( typeof(ThemePropertyAttribute) ) );
		}

		private string GetThemePropertyName( PropertyInfo prop )
		{
			// An attribute with a blank name falls back to the view model property's own name.
			if ( Attribute.GetCustomAttribute( prop, typeof(ThemePropertyAttribute) ) is ThemePropertyAttribute attribute &&
				 !string.IsNullOrWhiteSpace( attribute.ThemePropertyName ) )
			{
				return attribute.ThemePropertyName;
			}

			return prop.Name;
		}

		#endregion

	}

}
