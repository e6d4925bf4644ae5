using NORREFEN.Ixdalin.Designer;
using NORREFEN.Numerics;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Controls;
using System.Windows.Data;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Media.Animation;
using System.Reflection.Emit;

namespace NORREFEN.Ixdalin.XamlControls {
    /// <summary>
    /// Event argument container for cancelations raised before a new chart selection is applied.
    /// </summary>
    public class Chart3DSelectionCancelEventArgs : CancelEventArgs {
        /// <summary>
        /// Intializes a new event argument container staging a canceling attempt.
        /// </summary>
        /// <param name="selection">Staged selection to apply.</param>
        public Chart3DSelectionCancelEventArgs(Chart3DSelection selection) {
            // The staged selection is what handlers may veto by setting Cancel. It isn't copied,
            // so a handler that changes its fields alters what gets applied.
            Selection = selection;
        }
        /// <summary>
        /// Gets the selection that the control will switch to.
        /// </summary>
        public Chart3DSelection Selection { get; }
    }

    /// <summary>
    /// Describes the current point(s) of data model interest in the promise chart 3D control.
    /// </summary>
    public class Chart3DSelection : ICloneable, IEquatable<Chart3DSelection> {
        /// <summary>
        /// Instantiate a new selection with the given data model indexes.
        /// </summary>
        /// <param name="x">The x index.</param>
        /// <param name="y">The y index.</param>
        public Chart3DSelection(int x, int y) {
            // A new selection covers a single cell, with start, end and primary all equal. Widen
            // it by setting the Start and End properties afterwards.
            PrimaryX = StartX = EndX = x;
            PrimaryY = StartY = EndY = y;
        }
        /// <summary>
        /// Gets the owner of this selection point.  
        /// </summary>
        public int PrimaryX { get; set; }
        /// <summary>
        /// Gets the owner of this selection point.
        /// </summary>
        public int PrimaryY { get; set; }
        /// <summary>
        /// Gets the starting index of the selection.
        /// </summary>
        public int StartX { get; set; }
        /// <summary>
        /// Gets the starting index of the selection.
        /// </summary>
        public int StartY { get; set; }
        /// <summary>
        /// Gets the ending index of the selection.
        /// </summary>
        public int EndX { get; set; }
        /// <summary>
        /// Gets the ending index of the selection.
        /// </summary>
        public int EndY { get; set; }
        /// <summary>
        /// Deeply clones this object.
        /// </summary>
        /// <returns>The new <see cref="Chart3DSelection"/> instance.</returns>
        public Chart3DSelection Clone() { return new Chart3DSelection(PrimaryX, PrimaryY) { StartX = StartX, EndX = EndX, StartY = StartY, EndY = EndY }; }
        /// <summary>
        /// The explicit ICloneable member returns the typed clone, so both paths give the same
        /// copy.
        /// </summary>
        object ICloneable.Clone() { return Clone(); }
        /// <summary>
        /// Determines whether the given object is an equal intance of this object.
        /// </summary>
        /// <param name="obj">The object to test.</param>
        /// <returns><see langword="true"/> if the given object is an equal selection, otherwise <see langword="false"/>.</returns>
        public override bool Equals(object obj) { return Equals(obj as Chart3DSelection); }
        /// <summary>
        /// Determines whether the given selection is an equal intance of this object.
        /// </summary>
        /// <param name="other">The selection to test.</param>
        /// <returns><see langword="true"/> if the given selection is equal to this one, otherwise <see langword="false"/>.</returns>
        public bool Equals(Chart3DSelection other) { return other != null && Object.Equals(PrimaryX, other.PrimaryX) && Object.Equals(StartX, other.StartX) && Object.Equals(EndX, other.EndX) && Object.Equals(PrimaryY, other.PrimaryY) && Object.Equals(StartY, other.StartY) && Object.Equals(EndY, other.EndY); }
        /// <summary>
        /// Gets a hash code that uniquely identifies this selection.
        /// </summary>
        /// <returns>A hash code.</returns>
        public override int GetHashCode() { return
            PrimaryX.GetHashCode() ^ BitOperations.WrappedShift(StartX.GetHashCode(), 23) ^ BitOperations.WrappedShift(EndX.GetHashCode(), 13) ^
            BitOperations.WrappedShift(PrimaryY.GetHashCode(), 19) ^ BitOperations.WrappedShift(StartY.GetHashCode(), 11) ^ BitOperations.WrappedShift(EndY.GetHashCode(), 17); }

    }

    /// <summary>
    /// Describes the current point(s) of data model interest in the promise chart control.
    /// </summary>
    public class Chart2DSelection : ICloneable, IEquatable<Chart2DSelection> {
        /// <summary>
        /// Instantiate a new selection with the given data model indexes.
        /// </summary>
        /// <param name="layer">The layer index.</param>
        /// <param name="x">The x index.</param>
        public Chart2DSelection(int layer, int x) {
            // A new selection covers a single point, with start, end and primary layer and x all
            // equal.
            PrimaryLayer = StartLayer = EndLayer = layer;
            PrimaryX = StartX = EndX = x;
        }
        /// <summary>
        /// Gets or sets the owner of this selection point
        /// </summary>
        public int PrimaryLayer { get; set; }
        /// <summary>
        /// Gets or sets the owner of this selection point.
        /// </summary>
        public int PrimaryX { get; set; }
        /// <summary>
        /// Gets the starting layer index of the selection.
        /// </summary>
        public int StartLayer { get; set; }
        /// <summary>
        /// Gets the starting x index of the selection.
        /// </summary>
        public int StartX { get; set; }
        /// <summary>
        /// Gets the ending layer index of the selection.
        /// </summary>
        /// <remarks>Ending layer index is inclusive.</remarks>
        public int EndLayer { get; set; }
        /// <summary>
        /// Gets the ending index of the selection.
        /// </summary>
        /// <remarks>Ending index is inclusive.</remarks>
        public int EndX { get; set; }
        /// <summary>
        /// Deeply clones this object.
        /// </summary>
        /// <returns>The new <see cref="Chart2DSelection"/> instance.</returns>
        public Chart2DSelection Clone() {return new Chart2DSelection(PrimaryLayer, PrimaryX) {StartLayer=StartLayer, EndLayer=EndLayer, StartX=StartX, EndX=EndX};}
        /// <summary>
        /// The explicit ICloneable member returns the typed clone, so both paths give the same
        /// copy.
        /// </summary>
        object ICloneable.Clone() { return Clone(); }
        /// <summary>
        /// Determines whether the given object is an equal intance of this object.
        /// </summary>
        /// <param name="obj">The object to test.</param>
        /// <returns><see langword="true"/> if the given object is an equal selection, otherwise <see langword="false"/>.</returns>
        public override bool Equals(object obj) {return Equals(obj as Chart2DSelection);}
        /// <summary>
        /// Determines whether the given selection is an equal intance of this object.
        /// </summary>
        /// <param name="other">The selection to test.</param>
        /// <returns><see langword="true"/> if the given selection is equal to this one, otherwise <see langword="false"/>.</returns>
        public bool Equals(Chart2DSelection other) {return other != null && Object.Equals(PrimaryLayer, other.PrimaryLayer) && Object.Equals(StartLayer, other.StartLayer) && Object.Equals(EndLayer, other.EndLayer) && Object.Equals(PrimaryX, other.PrimaryX) && Object.Equals(StartX, other.StartX) && Object.Equals(EndX, other.EndX);}
        /// <summary>
        /// Gets a hash code that uniquely identifies this selection.
        /// </summary>
        /// <returns>A hash code.</returns>
        public override int GetHashCode() {return
            PrimaryLayer.GetHashCode() ^ BitOperations.WrappedShift(StartLayer.GetHashCode(), 23) ^ BitOperations.WrappedShift(EndLayer.GetHashCode(), 13) ^
            BitOperations.WrappedShift(PrimaryX.GetHashCode(), 19) ^ BitOperations.WrappedShift(StartX.GetHashCode(), 11) ^ BitOperations.WrappedShift(EndX.GetHashCode(), 17);}

    }

    /// <summary>
    /// Event argument container for cancelations raised before a new chart selection is applied.
    /// </summary>
    public class Chart2DSelectionCancelEventArgs : CancelEventArgs {
        /// <summary>
        /// Intializes a new event argument container staging a canceling attempt.
        /// </summary>
        /// <param name="selection">Staged selection to apply.</param>
        public Chart2DSelectionCancelEventArgs(Chart2DSelection selection) {
            // The staged selection is what handlers may veto by setting Cancel. It isn't copied,
            // so a handler that changes its fields alters what gets applied.
            Selection = selection;
        }
        /// <summary>
        /// Gets the selection that the control will switch to.
        /// </summary>
        public Chart2DSelection Selection { get; }
    }

    /// <summary>
    /// Event argument container for advisements of an observed value change.
    /// </summary>
    public class Chart3DValueChangedEventArgs : EventArgs {
        /// <summary>
        /// Instantiates a new event argument container.
        /// </summary>
        /// <param name="x">The x index of the value that changed.</param>
        /// <param name="y">The y index of the value that changed.</param>
        /// <param name="value">Indicates the new value.</param>
        /// <param name="lastEvent">Indicates whether the trigger for this event has reached, or exceeded, the rate allotted for this event handler.</param>
        public Chart3DValueChangedEventArgs(int x, int y, double value, bool lastEvent) {
            X = x;
            Y = y;
            Value = value;
            // LastEvent is true when this change reached or went past the rate allotted to the
            // handler.
            LastEvent = lastEvent;
        }
        /// <summary>
        /// Gets the value.
        /// </summary>
        public double Value { get; }
        /// <summary>
        /// Gets the x.
        /// </summary>
        public int X { get; }
        /// <summary>
        /// Gets the y.
        /// </summary>
        public int Y { get; }
        /// <summary>
        /// Gets a bool indicating whether the trigger for this event has reached, or exceeded, the rate allotted for this event handler.
        /// </summary>
        public bool LastEvent { get; }
    }

    /// <summary>
    /// Event argument container for advisements of an observed value change.
    /// </summary>
    public class Chart2DValueChangedEventArgs : EventArgs {
        /// <summary>
        /// Instantiates a new event argument container.
        /// </summary>
        /// <param name="layer">Identifies the changed promise chart.</param>
        /// <param name="x">Indicates the promise chart value that changed.</param>
        /// <param name="value">Indicates the new value.</param>
        /// <param name="lastEvent">Indicates whether the trigger for this event has reached, or exceeded, the rate allotted for this event handler.</param>
        public Chart2DValueChangedEventArgs(int layer, int x, double value, bool lastEvent) {
            Layer = layer;
            X = x;
            Value = value;
            // LastEvent is true when this change reached or went past the rate allotted to the
            // handler.
            LastEvent = lastEvent;
        }
        /// <summary>
        /// Gets the value.
        /// </summary>
        public double Value { get; }
        /// <summary>
        /// Gets the layer.
        /// </summary>
        public int Layer { get; }
        /// <summary>
        /// Gets the x.
        /// </summary>
        public int X { get; }
        /// <summary>
        /// Gets a bool indicating whether the trigger for this event has reached, or exceeded, the rate allotted for this event handler.
        /// </summary>
        public bool LastEvent { get; }
    }

    /// <summary>
    /// Event argument container for an abortable attempt to change an observed value.
    /// </summary>
    public class Chart3DValueChangingEventArgs : CancelEventArgs {
        /// <summary>
        /// Instantiates a new event argument container.
        /// </summary>
        /// <param name="x">The x index of the value that will change.</param>
        /// <param name="y">The y index of the value that will change.</param>
        /// <param name="oldValue">The current value.</param>
        /// <param name="newValue">The value to be used (at least initially, subject to rules/rate limits enforced by the control).</param>
        /// <param name="helper">The helper.</param>
        public Chart3DValueChangingEventArgs(int x, int y, double oldValue, double newValue, UserPermissionHelper helper) {
            X = x;
            Y = y;
            OldValue = oldValue;
            // NewValue stays settable, so handlers can substitute another value instead of
            // cancelling.
            NewValue = newValue;
            // The helper is kept so handlers can check whether the user may make this edit before
            // deciding on Cancel.
            PermissionHelper = helper;
        }
        /// <summary>
        /// Gets the old value.
        /// </summary>
        public double OldValue { get; }
        /// <summary>
        /// Gets or sets the new value.
        /// </summary>
        public double NewValue { get; set; }
        /// <summary>
        /// Gets the x.
        /// </summary>
        public int X { get; }
        /// <summary>
        /// Gets the y.
        /// </summary>
        public int Y { get; }
        /// <summary>
        /// Gets the helper.
        /// </summary>
        public UserPermissionHelper PermissionHelper { get; private set; }
        /// <summary>
        /// Gets or sets the limit violation raised.
        /// </summary>
        public bool LimitViolationRaised { get; set; }
    }

    /// <summary>
    /// Event argument container for an abortable attempt to change an observed value.
    /// </summary>
    public class Chart2DValueChangingEventArgs : CancelEventArgs {
        /// <summary>
        /// Instantiates a new event argument container.
        /// </summary>
        /// <param name="layer">Identifies the changed promise chart.</param>
        /// <param name="x">Indicates the promise chart value that will change.</param>
        /// <param name="oldValue">The current value.</param>
        /// <param name="newValue">The value to be used (at least initially, subject to rules/rate limits enforced by the control).</param>
        /// <param name="helper">The helper.</param>
        public Chart2DValueChangingEventArgs(int layer, int x, double oldValue, double newValue, UserPermissionHelper helper) {
            Layer = layer;
            X = x;
            OldValue = oldValue;
            // NewValue stays settable, so handlers can substitute another value instead of
            // cancelling.
            NewValue = newValue;
            // The helper is kept so handlers can check whether the user may make this edit before
            // deciding on Cancel.
            PermissionHelper = helper;
        }
        /// <summary>
        /// Gets the old value.
        /// </summary>
        public double OldValue { get; }
        /// <summary>
        /// Gets or sets the new value.
        /// </summary>
        public double NewValue { get; set; }
        /// <summary>
        /// Gets the layer.
        /// </summary>
        public int Layer { get; }
        /// <summary>
        /// Gets the x.
        /// </summary>
        public int X { get; }
        /// <summary>
        /// Gets the helper.
        /// </summary>
        public UserPermissionHelper PermissionHelper { get; private set; }
        /// <summary>
        /// Gets or sets the limit violation raised.
        /// </summary>
        public bool LimitViolationRaised { get; set; }
    }

    /// <summary>
    /// Holds a collection of 3d chart parameters that can be quickly loaded.
    /// </summary>
    [Serializable]
    public sealed class Chart3DView {
        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="main">The main projection camera.</param>
        /// <param name="turning">The turning transform.</param>
        /// <param name="turningAxis">The turning transform's axis angle.</param>
        /// <param name="propensity">The propensity transform.</param>
        /// <param name="propensityAxis">The propensity transform axis angle.</param>
        /// <param name="translation">The translation transform.</param>
        /// <param name="scale">The scaling transform.</param>
        public Chart3DView(ProjectionCamera main, RotateTransform3D turning, AxisAngleRotation3D turningAxis, RotateTransform3D propensity, AxisAngleRotation3D propensityAxis, TranslateTransform3D translation, ScaleTransform3D scale) {
            // Point3D and Vector3D are structs, so the view keeps its own copies of these values,
            // and later edits to the camera or transforms don't alter it. For the turning rotation
            // only the angle is captured, not its axis direction, while the propensity rotation
            // stores both.
            mMainPosition = main.Position;
            mTurningCenterX = turning.CenterX;
            mTurningCenterY = turning.CenterY;
            mTurningCenterZ = turning.CenterZ;
            mTurningAxisAngle = turningAxis.Angle;
            mPropensityCenterX = propensity.CenterX;
            mPropensityCenterY = propensity.CenterY;
            mPropensityCenterZ = propensity.CenterZ;
            mPropensityAxisAngle = propensityAxis.Angle;
            mPropensityAxisAxis = propensityAxis.Axis;
            mTranslationOffsetX = translation.OffsetX;
            mTranslationOffsetY = translation.OffsetY;
            mTranslationOffsetZ = translation.OffsetZ;
            mScaleX = scale.ScaleX;
            mScaleY = scale.ScaleY;
            mScaleZ = scale.ScaleZ;
        }
        private Point3D mMainPosition;
        /// <summary>
        /// Gets the main position.
        /// </summary>
        public Point3D MainPosition { get { return mMainPosition; } }
        private double mTurningCenterX;
        /// <summary>
        /// Gets the x turning center.
        /// </summary>
        public double TurningCenterX { get { return mTurningCenterX; } }
        private double mTurningCenterY;
        /// <summary>
        /// Gets the y turning center.
        /// </summary>
        public double TurningCenterY { get { return mTurningCenterY; } }
        private double mTurningCenterZ;
        /// <summary>
        /// Gets the z turning center.
        /// </summary>
        public double TurningCenterZ { get { return mTurningCenterZ; } }
        private double mTurningAxisAngle;
        /// <summary>
        /// Gets the turning axis angle.
        /// </summary>
        public double TurningAxisAngle { get { return mTurningAxisAngle; } }
        private double mPropensityCenterX;
        /// <summary>
        /// Gets the x propensity center.
        /// </summary>
        public double PropensityCenterX { get { return mPropensityCenterX; } }
        private double mPropensityCenterY;
        /// <summary>
        /// Gets the y propensity center.
        /// </summary>
        public double PropensityCenterY { get { return mPropensityCenterY; } }
        private double mPropensityCenterZ;
        /// <summary>
        /// Gets the z propensity center.
        /// </summary>
        public double PropensityCenterZ { get { return mPropensityCenterZ; } }
        private double mPropensityAxisAngle;
        /// <summary>
        /// Gets the propensity axis angle.
        /// </summary>
        public double PropensityAxisAngle { get { return mPropensityAxisAngle; } }
        private Vector3D mPropensityAxisAxis;
        /// <summary>
        /// Gets the propensity axis axis.
        /// </summary>
        public Vector3D PropensityAxisAxis { get { return mPropensityAxisAxis; } }
        private double mTranslationOffsetX;
        /// <summary>
        /// Get the translation offset in x.
        /// </summary>
        public double TranslationOffsetX { get { return mTranslationOffsetX; } }
        private double mTranslationOffsetY;
        /// <summary>
        /// Get the translation offset in y.
        /// </summary>
        public double TranslationOffsetY { get { return mTranslationOffsetY; } }
        private double mTranslationOffsetZ;
        /// <summary>
        /// Get the translation offset in z.
        /// </summary>
        public double TranslationOffsetZ { get { return mTranslationOffsetZ; } }
        private double mScaleX;
        /// <summary>
        /// Get the scale in x.
        /// </summary>
        public double ScaleX { get { return mScaleX; } }
        private double mScaleY;
        /// <summary>
        /// Get the scale in y.
        /// </summary>
        public double ScaleY { get { return mScaleY; } }
        private double mScaleZ;
        /// <summary>
        /// Get the scale in z.
        /// </summary>
        public double ScaleZ { get { return mScaleZ; } }
        /// <summary>
        /// Load this view into the give transforms/camera.
        /// </summary>
        /// <param name="main">The main projection camera.</param>
        /// <param name="turning">The turning transform.</param>
        /// <param name="turningAxis">The turning transform's axis angle.</param>
        /// <param name="propensity">The propensity transform.</param>
        /// <param name="propensityAxis">The propensity transform axis angle.</param>
        /// <param name="translation">The translation transform.</param>
        /// <param name="scale">The scaling transform.</param>
        public void Apply(ProjectionCamera main, RotateTransform3D turning, AxisAngleRotation3D turningAxis, RotateTransform3D propensity, AxisAngleRotation3D propensityAxis, TranslateTransform3D translation, ScaleTransform3D scale) {
            // The whole saved position, including Y, is restored to the camera.
            main.Position = mMainPosition;
            turning.CenterX = mTurningCenterX;
            turning.CenterY = mTurningCenterY;
            turning.CenterZ = mTurningCenterZ;
            turningAxis.Angle = mTurningAxisAngle;
            propensity.CenterX = mPropensityCenterX;
            propensity.CenterY = mPropensityCenterY;
            propensity.CenterZ = mPropensityCenterZ;
            propensityAxis.Angle = mPropensityAxisAngle;
            // Apply never sets turningAxis.Axis, so the turning rotation keeps whatever axis it
            // already has. Only the propensity axis is restored here.
            propensityAxis.Axis = mPropensityAxisAxis;
            translation.OffsetX = mTranslationOffsetX;
            translation.OffsetY = mTranslationOffsetY;
            translation.OffsetZ = mTranslationOffsetZ;
            scale.ScaleX = mScaleX;
            scale.ScaleY = mScaleY;
            scale.ScaleZ = mScaleZ;
        }
    }
    /// <summary>
    /// Contains properties and events.
    /// </summary>
    public class Chart3DEventArgs : EventArgs {
        private Chart3DView mView;
        /// <summary>
        /// Instantiates a new event argument container.
        /// </summary>
        /// <param name="view">The view.</param>
        public Chart3DEventArgs(Chart3DView view) {
            // The view is stored as passed, with no copy made. Because Chart3DView has only
            // getters, it can't be changed through these args.
            mView = view;
        }
        /// <summary>
        /// Gets the view
        /// </summary>
        public Chart3DView View { get { return mView; } }
    }
    /// <summary>
    /// Defines a ModelVisual3D that stub holds unique index information to link the parent chart and its glow shader.
    /// </summary>
    class GlobeModelVisual3D : ModelVisual3D {
        /// <summary>
        /// Gets or sets the x index.
        /// </summary>
        public int XIndex { get; set; }
        /// <summary>
        /// Gets or sets the y index.
        /// </summary>
        public int YIndex { get; set; }
    }
    /// <summary>
    /// Manipulates the end point of a linear gradient brush.
    /// </summary>
    [ValueConversion(typeof(LinearGradientBrush),typeof(LinearGradientBrush))]
    public class LinearGradientBrushEndPointMover : IMultiValueConverter {
        /// <summary>
        /// Converts a linear gradient brush to another based on a change in the end point.
        /// </summary>
        /// <param name="values">An array of length 2, the first being the current brush and the second the new Y end point value.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>A linear gradient brush of the same type and gradient stops as the original but with a different Y end point.</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // validate inputs...
            if (values == null) {
                // A null values array yields null.
                return null;
            }
            if (values.Length < 2) {
                // With fewer than two values, the first value is passed through untouched.
                return values[0];
            }
            LinearGradientBrush original = values[0] as LinearGradientBrush;
            if (original == null) {
                // A first value that isn't a LinearGradientBrush, including null, is returned as
                // is, so the binding still gets something to show.
                return values[0];
            }
            // This only matches a boxed double. A boxed int or a string such as "0.3" fails the
            // test, and the brush is then returned unchanged.
            if (!(values[1] is double)) {
                return values[0];
            }
            // The unboxing cast can't fail here, because the type test above has already passed.
            double newYValue = (double)values[1];
            // get a copy of the brush and change the ending point values.
            LinearGradientBrush modified = original.Clone();
            // The edit goes to a clone, so the bound source brush is never changed, even when it
            // is frozen or shared. EndPoint.X is kept and only Y is replaced. For example, (0.5,
            // 1) with 0.3 gives (0.5, 0.3).
            modified.EndPoint = new Point(modified.EndPoint.X, newYValue);
            return modified;
        }
        /// <summary>
        /// Does nothing.
        /// </summary>
        /// <param name="value">Not used.</param>
        /// <param name="targetTypes">Not used.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>Nothing.</returns>
        /// <exception cref="NotSupportedException">A <see cref="NotSupportedException"/> is always thrown.</exception>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            // The converter is one-way, so bindings using it must not be TwoWay or OneWayToSource.
            throw new NotSupportedException();
        }
    }
}
