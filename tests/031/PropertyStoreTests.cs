/*
 * Exercises ControlPropertyStore, which records a control's property values and builds a new
 * control from them, and also the list InsertionSort extension. The tests cover cloning a Label
 * and a subclass whose two overrides turn a property value into a string and back. They also cover
 * null results for type names that are not controls, and the stability of the sort.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NORREFEN.Base;
using Xunit;

namespace NORREFEN.Tests.Base
{
    public class PropertyStoreTests
    {
        [Fact]
        public void CloneControlCopiesPropertiesButNotLayoutOrIdentity()
        {
            var source = new Label { Text = "Speed", Name = "speedLabel", ForeColor = Color.Red, AutoSize = false };

            var clone = ControlPropertyStore.CloneControl(source) as Label;

            Assert.NotNull(clone);
            Assert.NotSame(source, clone);
            Assert.Equal("Speed", clone.Text);
            // Colours are compared as ARGB because Color.Red is a named colour, and Color equality
            // also compares that name state, which a copied value need not keep.
            Assert.Equal(Color.Red.ToArgb(), clone.ForeColor.ToArgb());
            Assert.False(clone.AutoSize);
            // The empty Name shows that the clone does not take over the source's identity.
            Assert.Equal("", clone.Name);
        }

        public class Caption
        {
            public string Text;
        }

        public class CaptionedControl : Control
        {
            public Caption Caption { get; set; }
        }

        // Stores the Caption, a type binary serialization cannot carry, as its text.
        private class CaptionStore : ControlPropertyStore
        {
            protected override object SerializeValue(object instance, PropertyDescriptor propertyDescriptor, object value)
            {
                // Values other than a Caption go through the base serialization unchanged.
                return value is Caption caption ? caption.Text : base.SerializeValue(instance, propertyDescriptor, value);
            }

            protected override object DeserializeValue(object instance, PropertyDescriptor propertyDescriptor, object value)
            {
                // Only the Caption property gets a value back; every other property gets null.
                return propertyDescriptor.Name == "Caption" ? new Caption { Text = (string)value } : null;
            }
        }

        [Fact]
        public void CreateInstanceSetsTheValueThatDeserializeValueGives()
        {
            var store = new CaptionStore();
            store.Store(new CaptionedControl { Caption = new Caption { Text = "Speed" } });

            var copy = store.CreateInstance() as CaptionedControl;

            Assert.NotNull(copy);
            Assert.Equal("Speed", copy.Caption?.Text);
        }

        [Fact]
        public void CreateInstanceGivesNullForUnknownOrNonControlTypes()
        {
            // Neither an unresolvable type name nor a type outside Control, here List<int>, yields
            // an instance.
            Assert.Null(ClipboardPropertyStore.CreateInstance("No.Such.Type, Nowhere"));
            Assert.Null(ClipboardPropertyStore.CreateInstance(typeof(List<int>).AssemblyQualifiedName));
            Assert.Throws<System.ArgumentNullException>(() => ControlPropertyStore.CloneControl(null));
        }

        [Fact]
        public void InsertionSortIsStable()
        {
            var items = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(2, "a"), new KeyValuePair<int, string>(1, "b"),
                new KeyValuePair<int, string>(2, "c"), new KeyValuePair<int, string>(0, "d"),
            };
            items.InsertionSort((x, y) => x.Key.CompareTo(y.Key));
            // Keys 2,1,2,0 sort to 0,1,2,2, and the two entries keyed 2 keep their input order, a
            // before c.
            Assert.Equal(new[] { "d", "b", "a", "c" }, items.ConvertAll(p => p.Value));
        }
    }
}
