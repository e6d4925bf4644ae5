/*
 * Captures a control's properties for the designer surface and changes how two of them are stored.
 * Controls becomes an array of child stores, one per control in the container found by
 * DesignerUtilities.GetControlsContainer, and each child store carries a hidden flag saying
 * whether the surface listed that child as a designer control. Location is stored as the control's
 * screen position. CreateInstance rebuilds a control from a store, and DeserializeValue recreates
 * the children through it, adding each one to the rebuilt container. The surface field is not
 * serialized, so CreateInstance must set it before any children are restored.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace NORREFEN.Ixdalin.Designer
{
	/// <summary>
	/// Overrides default serialization behavior for controls
	/// </summary>
	[Serializable]
	internal sealed class DesignerControlPropertyStore : ControlPropertyStore
	{
		#region Fields (3)

		/// <summary>
		/// After a round trip this is null until CreateInstance assigns it, and DeserializeValue
		/// needs it to rebuild the children.
		/// </summary>
		[NonSerialized]
		private DesignSurface _designer;
		private static readonly DataFormats.Format s_format = DataFormats.GetFormat(typeof(DesignerControlPropertyStore).FullName);
		/// <summary>
		/// A new GUID on each load of the type names the hidden flag property, so the name cannot
		/// match any real property.
		/// </summary>
		private static readonly string s_isDesignerControlPropertyName = Guid.NewGuid().ToString();

		#endregion Fields

		#region Constructors (1)

		public DesignerControlPropertyStore(DesignSurface designer)
		{
			_designer = designer ?? throw new ArgumentNullException("designer");
		}

		#endregion Constructors

		#region Properties (1)

		public static DataFormats.Format Format
		{
			get { return s_format; }
		}

		#endregion Properties

		#region Methods (3)

		// Protected Methods (2) 

		protected override object DeserializeValue(object instance, PropertyDescriptor propertyDescriptor, object value)
		{
			// some properties we need custom behaviors implement since serialized values may be unresolveable
			if (string.CompareOrdinal(propertyDescriptor.Name, "Controls") == 0)
			{
				Control control = DesignerUtilities.GetControlsContainer(instance as Control);
				if (control == null)
				{
					return null;
				}

				foreach (DesignerControlPropertyStore childStore in value as DesignerControlPropertyStore[])
				{
					Control child = childStore.CreateInstance(_designer);

					if (child != null)
					{
						control.Controls.Add(child);
					}
				}
			}
			// Every path returns null; children reach the rebuilt control only by being added to
			// its container.
			return null;
		}

        protected override object SerializeValue(object instance, PropertyDescriptor propertyDescriptor, object value)
		{
			Control control = instance as Control;
			if (control != null)
			{
				if (string.CompareOrdinal(propertyDescriptor.Name, "Controls") == 0)
				{
					Control container = DesignerUtilities.GetControlsContainer(control);
					if (container == null)
					{
						return null;
					}

					DesignerControlPropertyStore[] array = new DesignerControlPropertyStore[container.Controls.Count];
					for (int i = 0; i < array.Length; i++)
					{
						array[i] = new DesignerControlPropertyStore(_designer);
						array[i].Store(container.Controls[i]);
						PropertyDescriptor prop = TypeDescriptor.CreateProperty(instance.GetType(), s_isDesignerControlPropertyName, typeof(string));
						// The flag records whether the child control is one of the surface's
						// designer controls; CreateInstance reads it to attach the control again.
						array[i].StoreProperty(prop, _designer.DesignerControls.Contains(container.Controls[i]));
					}
					return array;
				}
				if (string.CompareOrdinal(propertyDescriptor.Name, "Location") == 0)
				{
					// This is a screen position, not a parent-relative one. A control at (10, 20)
					// in a parent whose client origin is at screen (300, 400) is stored as (310,
					// 420).
					return control.PointToScreen(Point.Empty);
				}
			}
			return base.SerializeValue(instance, propertyDescriptor, value);
		}

		// Public Methods (1) 

		public Control CreateInstance(DesignSurface designer)
		{
			// This is set before the base CreateInstance runs, so child stores restored through
			// DeserializeValue pass this surface on.
			_designer = designer;
			Control control = CreateInstance() as Control;
			if (control != null)
			{
				if (base.HasProperty(s_isDesignerControlPropertyName) && (bool)ReadProperty(s_isDesignerControlPropertyName))
				{
					designer.AttachControl(control);
				}
			}
			return control;
		}

		#endregion Methods
	}
}
