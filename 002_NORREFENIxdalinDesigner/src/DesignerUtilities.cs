/*
 * Geometry and reflection helpers for the designer surface. Selection-border strips are built
 * around a control's bounds from a border size and an optional outward offset. GetGlyphs turns a
 * control's SelectionRules into the set of handle and border glyphs to draw. Range and rubber-band
 * selection turn two controls or two points into a normalized rectangle and collect the parent's
 * direct children that intersect it. Other helpers decide when a pointer move counts as a drag,
 * pick black or white to contrast with a color, sort controls by position, and find the control
 * that holds a control's children, checking designer interfaces first and then the
 * DesignerAttribute on the control's type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using NORREFEN.Base;

namespace NORREFEN.Ixdalin.Designer
{
	internal static class DesignerUtilities
	{
		#region Fields (2)

		/// <summary>
		/// Size.Empty means the value has not been computed yet; MinDragSize fills it in on first
		/// read.
		/// </summary>
		private static Size mMinDragSize;

		public static int SnapLineDelay = 1000;

		#endregion Fields

		#region Properties (1)

		public static Size MinDragSize
		{
			get
			{
				// The value is computed once as the larger of the system drag size and
				// double-click size in each dimension. For example, a drag size of 4x4 and a
				// double-click size of 5x3 give 5x4.
				if (mMinDragSize == Size.Empty)
				{
					Size dragSize = SystemInformation.DragSize;
					Size doubleClickSize = SystemInformation.DoubleClickSize;
					mMinDragSize.Width = Math.Max(dragSize.Width, doubleClickSize.Width);
					mMinDragSize.Height = Math.Max(dragSize.Height, doubleClickSize.Height);
				}
				return mMinDragSize;
			}
		}

		#endregion Properties

		#region Methods (20)

		// Private Methods (2) 

		private static Rectangle GetBoundsForSelectionType(Rectangle originalBounds, SelectionBorderGlyphTypes type, int bordersize, int offset)
		{
			// The zero-offset strip is pushed outward by offset and lengthened by 2*offset, so the
			// strips still cover the corners. For example, bounds (10, 8, 100, 50) with border 2
			// give the Top strip (8, 6, 104, 2), and an offset of 3 turns it into (5, 3, 110, 2).
			Rectangle bounds = GetBoundsForSelectionType(originalBounds, type, bordersize);

			if (offset != 0)
			{
				switch (type)
				{
					case SelectionBorderGlyphTypes.Top:
						bounds.Offset(-offset, -offset);
						bounds.Width += 2 * offset;
						break;
					case SelectionBorderGlyphTypes.Bottom:
						bounds.Offset(-offset, offset);
						bounds.Width += 2 * offset;
						break;
					case SelectionBorderGlyphTypes.Left:
						bounds.Offset(-offset, -offset);
						bounds.Height += 2 * offset;
						break;
					case SelectionBorderGlyphTypes.Right:
						bounds.Offset(offset, -offset);
						bounds.Height += 2 * offset;
						break;
					case SelectionBorderGlyphTypes.Body:
						bounds = originalBounds;
						break;
				}
			}
			return bounds;
		}

		/// <summary>
		/// Controls are ordered by Y first and then by X, returning -1, 0 or 1; controls at the
		/// same location compare as 0.
		/// </summary>
		private static int LocationComparator(Control x, Control y)
		{
			int comparison = 0;
			if (x.Location.Y == y.Location.Y)
			{
				if (x.Location.X < y.Location.X)
				{
					comparison = -1;
				}
				else if (x.Location.X > y.Location.X)
				{
					comparison = 1;
				}
			}
			else if (x.Location.Y < y.Location.Y)
			{
				comparison = -1;
			}
			else if (x.Location.Y > y.Location.Y)
			{
				comparison = 1;
			}
			return comparison;
		}

		// Public Methods (18) 

		public static Rectangle GetBoundsForNoResizeSelectionType(Rectangle originalBounds, SelectionBorderGlyphTypes type)
		{
			return GetBoundsForSelectionType(originalBounds, type, DesignerPaint.SelectionBorderSize, DesignerPaint.NoResizeBorderOffset);
		}

		public static Rectangle GetBoundsForSelectionType(Rectangle originalBounds, SelectionBorderGlyphTypes type)
		{
			return GetBoundsForSelectionType(originalBounds, type, DesignerPaint.SelectionBorderSize, DesignerPaint.SelectionBorderOffset);
		}

		public static Rectangle GetBoundsForSelectionType(Rectangle originalBounds, SelectionBorderGlyphTypes type, int borderSize)
		{
			// Each strip lies just outside originalBounds and is borderSize thick. Top and Bottom
			// extend borderSize past both sides, and Left and Right extend borderSize above and
			// below, so the strips meet at the corners. For example, bounds (10, 8, 100, 50) with
			// size 2 give Top (8, 6, 104, 2) and Right (110, 6, 2, 54). A type not listed here
			// leaves Rectangle.Empty.
			Rectangle bounds = Rectangle.Empty;
			switch (type)
			{
				case SelectionBorderGlyphTypes.Top:
					bounds = new Rectangle(originalBounds.Left - borderSize,
								   originalBounds.Top - borderSize,
								   originalBounds.Width + (2 * borderSize),
								   borderSize);
					break;
				case SelectionBorderGlyphTypes.Bottom:
					bounds = new Rectangle(originalBounds.Left - borderSize,
								   originalBounds.Bottom,
								   originalBounds.Width + (2 * borderSize),
								   borderSize);
					break;
				case SelectionBorderGlyphTypes.Left:
					bounds = new Rectangle(originalBounds.Left - borderSize,
								   originalBounds.Top - borderSize,
								   borderSize,
								   originalBounds.Height + (2 * borderSize));
					break;
				case SelectionBorderGlyphTypes.Right:
					bounds = new Rectangle(originalBounds.Right,
								   originalBounds.Top - borderSize,
								   borderSize,
								   originalBounds.Height + (2 * borderSize));
					break;
				case SelectionBorderGlyphTypes.Body:
					bounds = originalBounds;
					break;
			}
			return bounds;
		}

		public static List<Control> GetControlsBetweenControls(Control start, Control end)
		{
			// Returns null rather than an empty list when start has no parent or when start and
			// end are the same control.
			if (start.Parent == null || start == end)
			{
				return null;
			}
			// The position of end goes through screen coordinates into the client space of start's
			// parent, so end does not have to share that parent.
			Point p = end.PointToScreen(Point.Empty);

			Point p2 = start.Parent.PointToClient(p);
			// The rectangle runs from start's top-left corner to end's bottom-right corner. If end
			// lies to the left of or above start, that axis is rebuilt from end's corner to
			// start's far edge. For example, start at (50, 40) with size 20x10 and end at (10, 10)
			// give X 10 with width 60 and Y 10 with height 40.
			Rectangle rc = new Rectangle(start.Location.X, start.Location.Y, p2.X - start.Location.X + end.Size.Width, p2.Y - start.Location.Y + end.Size.Height);

			if (start.Location.X > p2.X)
			{
				rc.X = p2.X;
				rc.Width = start.Location.X - p2.X + start.Width;
			}

			if (start.Location.Y > p2.Y)
			{
				rc.Y = p2.Y;
				rc.Height = start.Location.Y - p2.Y + start.Height;
			}

			return GetControlsInRectangle(start.Parent, rc);
		}

		public static List<Control> GetControlsBetweenPoints(Control parent, Point pt1, Point pt2)
		{
			// The two corners are normalized so that width and height are not negative; for
			// example, (30, 20) and (10, 5) give (10, 5, 20, 15). The points must be in parent's
			// client coordinates, because they are compared against child Bounds.
			Rectangle rect = new Rectangle(pt1.X, pt1.Y, pt2.X - pt1.X, pt2.Y - pt1.Y);
			if (pt1.X > pt2.X)
			{
				rect.X = pt2.X;
				rect.Width = pt1.X - pt2.X;
			}
			if (pt1.Y > pt2.Y)
			{
				rect.Y = pt2.Y;
				rect.Height = pt1.Y - pt2.Y;
			}
			return GetControlsInRectangle(parent, rect);
		}

		public static List<Control> GetControlsInRectangle(Control parent, Rectangle rectangle)
		{
			List<Control> intersecting = new List<Control>();
			// Only direct children are tested, and the result keeps the order of parent.Controls.
			foreach (Control childControl in parent.Controls)
			{
				if (childControl.Bounds.IntersectsWith(rectangle))
				{
					intersecting.Add(childControl);
				}
			}
			return intersecting;
		}

		public static Point GetOffsetToClientArea(Control control)
		{
			// The control's client origin is mapped through screen coordinates into the parent and
			// compared with the outer Location, which gives the offset of the client area. For
			// example, Location (20, 30) with a 2-pixel border maps to (22, 32), giving (2, 2).
			// The control must have a parent.
			Point point = control.Parent.PointToClient(control.PointToScreen(Point.Empty));
			Point point2 = control.Location;
			// When only one of the two controls is mirrored, Location measures from the opposite
			// edge. Width is therefore added, and the X difference is taken as an absolute value.
			if (control.IsMirrored != control.Parent.IsMirrored)
			{
				point2.Offset(control.Width, 0);
			}
			return new Point(Math.Abs(point.X - point2.X), point.Y - point2.Y);
		}

		public static bool MinDragSizeExceeded(Point start, Point end)
		{
			// A move counts as a drag when either axis moves at least half the minimum size. With
			// a 4x4 size, a move of 2 on X alone is enough, while a move of 1 on each axis is not.
			if (Math.Abs(start.X - end.X) < MinDragSize.Width / 2)
			{
				return Math.Abs(start.Y - end.Y) >= MinDragSize.Height / 2;
			}
			return true;
		}

		public static GrabHandleGlyphTypes ToGrabHandleGlyphTypes(Keys keyCode)
		{
			// Vertical arrow keys resize through the bottom-middle handle, horizontal arrow keys
			// through the right-middle handle, and any other key through the lower-right handle.
			if (keyCode == Keys.Up || keyCode == Keys.Down)
			{
				return GrabHandleGlyphTypes.MiddleBottom;
			}
			if (keyCode == Keys.Left || keyCode == Keys.Right)
			{
				return GrabHandleGlyphTypes.MiddleRight;
			}
			return GrabHandleGlyphTypes.LowerRight;
		}

		/// <summary>
		/// Calculates a contrasting color for the inputed color
		/// </summary>
		/// <param name="color">the color for which the contrast must be found</param>
		/// <returns>a contrasting color</returns>
		public static Color ContrastColor(Color color)
		{
			// Y is one minus the weighted brightness, so it grows as the color gets darker. Below
			// 0.5 the result is black, otherwise white, and alpha is kept. For example, yellow
			// (255, 255, 0) has brightness 0.886 and Y 0.114, so it gets black.
			double Y = 1 - ((0.299 * color.R + 0.587 * color.G + 0.114 * color.B) / 255);

			byte val = 0;
			if (Y < 0.5)
			{
				val = 0;
			}
			else
			{
				val = 255;
			}

			return Color.FromArgb(color.A, val, val, val);
		}

		public static List<SelectionGlyphBase> GetGlyphs(SelectionRules selectionRules, Rectangle clientRectangle, bool primarySelection)
		{
			List<SelectionGlyphBase> glyphs = new List<SelectionGlyphBase>();
			// A locked selection gets a lock handle and four locked borders, with no resize
			// handles.
			if (System.Windows.Forms.Design.SelectionRulesExtensions.Locked(selectionRules))
			{
				glyphs.Add(new LockedHandleGlyph(clientRectangle, primarySelection));

				glyphs.Add(new LockedBorderGlyph(clientRectangle, SelectionBorderGlyphTypes.Top));
				glyphs.Add(new LockedBorderGlyph(clientRectangle, SelectionBorderGlyphTypes.Bottom));
				glyphs.Add(new LockedBorderGlyph(clientRectangle, SelectionBorderGlyphTypes.Left));
				glyphs.Add(new LockedBorderGlyph(clientRectangle, SelectionBorderGlyphTypes.Right));
			}
			else if ((selectionRules & SelectionRules.AllSizeable) == SelectionRules.None)
			{
				// Here no sizeable bit is set, so every glyph uses the Move behavior.
				glyphs.Add(new NoResizeHandleGlyph(clientRectangle, selectionRules, primarySelection, Behaviors.Move));

				glyphs.Add(new NoResizeSelectionBorderGlyph(clientRectangle, selectionRules, SelectionBorderGlyphTypes.Top, Behaviors.Move));
				glyphs.Add(new NoResizeSelectionBorderGlyph(clientRectangle, selectionRules, SelectionBorderGlyphTypes.Bottom, Behaviors.Move));
				glyphs.Add(new NoResizeSelectionBorderGlyph(clientRectangle, selectionRules, SelectionBorderGlyphTypes.Left, Behaviors.Move));
				glyphs.Add(new NoResizeSelectionBorderGlyph(clientRectangle, selectionRules, SelectionBorderGlyphTypes.Right, Behaviors.Move));
			}
			else
			{
				// If selectionRules shares any bit with OnlyEdgesSizeable, only the four corner
				// handles are added. Otherwise each sizeable side adds its middle handle, and a
				// corner handle is added when a Top or Bottom bit meets a Left or Right bit. For
				// example, TopSizeable with LeftSizeable gives MiddleTop, UpperLeft and
				// MiddleLeft.
				if ((selectionRules & System.Windows.Forms.Design.SelectionRulesExtensions.OnlyEdgesSizeable) != SelectionRules.None)
				{
					glyphs.Add(new GrabHandleGlyph(clientRectangle, GrabHandleGlyphTypes.UpperLeft, Behaviors.Resize, primarySelection));
					glyphs.Add(new GrabHandleGlyph(clientRectangle, GrabHandleGlyphTypes.UpperRight, Behaviors.Resize, primarySelection));
					glyphs.Add(new GrabHandleGlyph(clientRectangle, GrabHandleGlyphTypes.LowerLeft, Behaviors.Resize, primarySelection));
					glyphs.Add(new GrabHandleGlyph(clientRectangle, GrabHandleGlyphTypes.LowerRight, Behaviors.Resize, primarySelection));
				}
				else
				{
					if ((selectionRules & SelectionRules.TopSizeable) != SelectionRules.None)
					{
						glyphs.Add(new GrabHandleGlyph(clientRectangle, GrabHandleGlyphTypes.MiddleTop, Behaviors.Resize, primarySelection));
						if ((selectionRules & SelectionRules.LeftSizeable) != SelectionRules.None)
						{
							glyphs.Add(new GrabHandleGlyph(clientRectangle, GrabHandleGlyphTypes.UpperLeft, Behaviors.Resize, primarySelection));
						}
						if ((selectionRules & SelectionRules.RightSizeable) != SelectionRules.None)
						{
							glyphs.Add(new GrabHandleGlyph(clientRectangle, GrabHandleGlyphTypes.UpperRight, Behaviors.Resize, primarySelection));
						}
					}
					if ((selectionRules & SelectionRules.BottomSizeable) != SelectionRules.None)
					{
						glyphs.Add(new GrabHandleGlyph(clientRectangle, GrabHandleGlyphTypes.MiddleBottom, Behaviors.Resize, primarySelection));
						if ((selectionRules & SelectionRules.LeftSizeable) != SelectionRules.None)
						{
							glyphs.Add(new GrabHandleGlyph(clientRectangle, GrabHandleGlyphTypes.LowerLeft, Behaviors.Resize, primarySelection));
						}
						if ((selectionRules & SelectionRules.RightSizeable) != SelectionRules.None)
						{
							glyphs.Add(new GrabHandleGlyph(clientRectangle, GrabHandleGlyphTypes.LowerRight, Behaviors.Resize, primarySelection));
						}
					}
					if ((selectionRules & SelectionRules.LeftSizeable) != SelectionRules.None)
					{
						glyphs.Add(new GrabHandleGlyph(clientRectangle, GrabHandleGlyphTypes.MiddleLeft, Behaviors.Resize, primarySelection));
					}
					if ((selectionRules & SelectionRules.RightSizeable) != SelectionRules.None)
					{
						glyphs.Add(new GrabHandleGlyph(clientRectangle, GrabHandleGlyphTypes.MiddleRight, Behaviors.Resize, primarySelection));
					}
				}

				glyphs.Add(new SelectionBorderGlyph(clientRectangle, selectionRules, SelectionBorderGlyphTypes.Top, Behaviors.Move));
				glyphs.Add(new SelectionBorderGlyph(clientRectangle, selectionRules, SelectionBorderGlyphTypes.Bottom, Behaviors.Move));
				glyphs.Add(new SelectionBorderGlyph(clientRectangle, selectionRules, SelectionBorderGlyphTypes.Left, Behaviors.Move));
				glyphs.Add(new SelectionBorderGlyph(clientRectangle, selectionRules, SelectionBorderGlyphTypes.Right, Behaviors.Move));
			}
			return glyphs;
		}

		public static SelectionRules GetSelectionRules(Control control)
		{
			// A control's own designer interface takes precedence; any other control falls back to
			// the static rules in DesignerControl.
			if (control is IControlDesigner designer)
			{
				return designer.SelectionRules;
			}
			return DesignerControl.GetSelectionRules(control);
		}

		public static ICollection<SnapLine> GetSnapLines(Control control)
		{
			if (control is IControlDesigner designer)
			{
				return designer.SnapLines;
			}
			return DesignerControl.GetSnapLines(control);
		}

		public static void SortByLocation(List<Control> controls)
		{
			// The list is sorted in place, top to bottom and then left to right.
			controls.InsertionSort(LocationComparator);
		}

		public static Control GetControlsContainer(Control control)
		{
			if (control == null)
			{
				throw new ArgumentNullException("control");
			}
			// A designer container hands back its PrimaryDesigner. A control that is itself a
			// parent designer, or whose DesignerAttribute names ParentControlDesigner, holds its
			// children itself. Any other control gives null, which DesignerControlPropertyStore
			// treats as having no children to store.
			if (control is IControlDesignerContainer container)
			{
				return container.PrimaryDesigner;
			}
			if (control is IParentControlDesigner)
			{
				return control;
			}
			if (HasParentControlDesigner(control))
			{
				return control;
			}
			return null;
		}

		/// <summary>
		/// Determines if the control is a nested designer surface.
		/// </summary>
		/// <param name="control">The control to check.</param>
		/// <returns>true if the control is present in a designer container parent.</returns>
		public static bool IsNestedDesigner(Control control)
		{
			if (control == null)
			{
				throw new ArgumentNullException("control");
			}
			// walk up the control's parents and determine if any of them are designer containers that 
			// contain the specified control as one of the nested designers they contain
			for (Control parent = control; parent != null; parent = parent.Parent)
			{
				if (parent is IControlDesignerContainer container && container.Designers != null)
				{
					foreach (Control child in container.Designers)
					{
						if (child == control)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		public static bool IsParentControlDesigner(object obj)
		{
			return obj is IParentControlDesigner || HasParentControlDesigner(obj);
		}

		public static bool HasParentControlDesigner(object obj)
		{
			if (obj != null)
			{
				Type designerAttributeType = typeof(DesignerAttribute);
				Type parentControlDesignerType = typeof(ParentControlDesigner);
				Type rootDesignerType = typeof(IRootDesigner);

				Type type = obj.GetType();
				object[] customAttributes;
				do
				{
					// Attributes are read with inherit set to false, and the loop climbs the base
					// types until one declares a DesignerAttribute. On exit, type already points
					// one level above the type that supplied the attributes.
					customAttributes = type.GetCustomAttributes(designerAttributeType, false);
					type = type.BaseType;
				} while (type != null && (customAttributes == null || customAttributes.Length == 0));

				// The result is false when no type in the chain declares a DesignerAttribute.
				if (type == null || customAttributes == null || customAttributes.Length == 0)
				{
					return false;
				}

				foreach (DesignerAttribute designerAttribute in customAttributes)
				{
					// The first attribute whose designer type resolves and is not a root designer
					// decides the result: true for ParentControlDesigner or a subclass.
					// Type.GetType resolves a name that is not assembly-qualified only from the
					// calling assembly and the core library, and attributes whose names do not
					// resolve are skipped.
					Type designerType = Type.GetType(designerAttribute.DesignerTypeName);
					if ((designerType != null) && !rootDesignerType.IsAssignableFrom(designerType))
					{
						return designerType.IsSubclassOf(parentControlDesignerType) || designerType == parentControlDesignerType;
					}
				}
			}
			return false;
		}

		#endregion Methods
	}
}
