/*
 * A ContentControl whose template provides the header, content and a Popup. IsOpen, Icon, Label,
 * ShowDropDownIcon and the two offsets are plain dependency properties with no callbacks, left for
 * the template to bind. The only code-side behaviour is that mouse presses inside the found popup
 * are marked handled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Rallato.Controls.WPF.Custom
{
    /// <summary>
    /// Declares to designers and style authors that the template should contain a Popup named
    /// PART_Popup.
    /// </summary>
    [TemplatePart(Name = "PART_Popup", Type = typeof(Popup))]
    public class TogglePopup : ContentControl
    {
        #region dependency property
        /// <summary>
        /// 是否打开窗体
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(TogglePopup), new PropertyMetadata(false));
        /// <summary>
        /// 头部左边图标
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(object), typeof(TogglePopup), new PropertyMetadata(null));
        /// <summary>
        /// 头部的标签
        /// </summary>
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(object), typeof(TogglePopup), new PropertyMetadata(null));
        /// <summary>
        /// 是否显示弹出图标
        /// </summary>
        public static readonly DependencyProperty ShowDropDownIconProperty = DependencyProperty.Register("ShowDropDownIcon", typeof(bool), typeof(TogglePopup), new PropertyMetadata(true));
        /// <summary>
        /// 水平轴偏移量
        /// </summary>
        public static readonly DependencyProperty HorizontalOffsetProperty = DependencyProperty.Register("HorizontalOffset", typeof(double), typeof(TogglePopup), new PropertyMetadata(0d));
        /// <summary>
        /// 垂直轴偏移量
        /// </summary>
        public static readonly DependencyProperty VerticalOffsetProperty = DependencyProperty.Register("VerticalOffset", typeof(double), typeof(TogglePopup), new PropertyMetadata(0d));

        #endregion

        /// <summary>
        /// Null when the template has no Popup of that name, in which case no mouse handling is
        /// attached.
        /// </summary>
        private Popup _popup;

        static TogglePopup()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TogglePopup), new FrameworkPropertyMetadata(typeof(TogglePopup)));
        }

        public object Icon
        {
            get { return (object)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }
        public object Label
        {
            get { return (object)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }
        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }
        public bool ShowDropDownIcon
        {
            get { return (bool)GetValue(ShowDropDownIconProperty); }
            set { SetValue(ShowDropDownIconProperty, value); }
        }
        /// <summary>
        /// 水平轴偏移量
        /// </summary>
        public double HorizontalOffset
        {
            get { return (double)GetValue(HorizontalOffsetProperty); }
            set { SetValue(HorizontalOffsetProperty, value); }
        }
        /// <summary>
        /// 垂直轴偏移量
        /// </summary>
        public double VerticalOffset
        {
            get { return (double)GetValue(VerticalOffsetProperty); }
            set { SetValue(VerticalOffsetProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // FindName looks the part up in the applied template; "as" yields null if the named
            // element is not a Popup.
            _popup = Template.FindName("PART_Popup", this) as Popup;

            if (_popup != null)
            {
                // Marking MouseDown handled inside the popup stops the press from bubbling on to
                // ancestor elements.
                _popup.MouseDown += (s, e) => { e.Handled = true; };
            }
        }
    }
}
