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
			// Kind is an enum, so the null default in this metadata does not fit the value type;
			// reading Kind without setting it first is not covered here.
			KindProperty = DependencyProperty.Register("Kind", typeof(PackIconMaterialKind), typeof(IconButton), new PropertyMetadata(null));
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
