using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.IconPacks;

namespace torteRio.Src.UserControls
{
	public class IconButton : Button
	{
		public static readonly DependencyProperty KindProperty;
		static IconButton()
		{
			// Kind is an enum, so its default is the enum's own default value, not null.
			KindProperty = DependencyProperty.Register("Kind", typeof(PackIconMaterialKind), typeof(IconButton), new PropertyMetadata(default(PackIconMaterialKind)));
			// Points the default style lookup at IconButton, so a style keyed to this type must
			// exist or the button renders with no template.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(IconButton), new FrameworkPropertyMetadata(typeof(IconButton)));
		}
		public PackIconMaterialKind Kind
		{
			get
			{
				return (PackIconMaterialKind)GetValue(KindProperty);
			}

			set
			{
				SetValue(KindProperty, value);
			}
		}
	}
}
