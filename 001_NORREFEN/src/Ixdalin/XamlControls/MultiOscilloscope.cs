using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace NORREFEN.Ixdalin.XamlControls
{
    /// <summary>
    /// Represents a control with multiple tabs for containing <see cref="Oscilloscope" />s.
    /// </summary>
    public partial class MultiOscilloscope : TabControl, IDisposable
    {
        /// <summary>
        /// TabsInternal and Items are kept in step. Tabs is a read-only live view over
        /// TabsInternal, created in the constructor.
        /// </summary>
        private Collection<MultiOscilloscopeTab> TabsInternal = new Collection<MultiOscilloscopeTab>();
        private ReadOnlyCollection<MultiOscilloscopeTab> mTabs;
        private MultiOscilloscopeTab mSelectedTab;
        private INotifyPropertyChange mNotifyPropertyChange;
        private NORREFEN.Ixdalin.Controls.MultiOscilloscope mWrappedParent = null;

        /// <summary>
        /// Occurs after a new tab was created.
        /// </summary>
        public event EventHandler<MultiOscilloscopeTabEventArgs> TabAdded;

        /// <summary>
        /// Occurs after a tab was deleted.
        /// </summary>
        public event EventHandler<MultiOscilloscopeTabEventArgs> TabRemoved;

        /// <summary>
        /// Occurs after the selected tab has changed.
        /// </summary>
        public event EventHandler SelectedTabChanged;

        /// <summary>
        /// Gets or sets a collection of tabs.
        /// </summary>
        public ReadOnlyCollection<MultiOscilloscopeTab> Tabs
        {
            get
            {
                return mTabs;
            }
            set
            {
                // A null value is ignored. Replacing the set raises neither TabAdded nor
                // TabRemoved, and one notification pair brackets the whole swap.
                if (value != null)
                {
                    if (mNotifyPropertyChange != null)
                    {
                        mNotifyPropertyChange.OnPropertyChanging("Tabs");
                    }

                    List<MultiOscilloscopeTab> newTabs = new List<MultiOscilloscopeTab>(value);
                    TabsInternal.Clear();
                    base.Items.Clear();
                    foreach (MultiOscilloscopeTab tab in newTabs)
                    {
                        tab.MultiOscilloscope = this;
                        tab.Parent = mWrappedParent;
                        TabsInternal.Add(tab);
                        // The cast reads the WPF logical parent, which the tab's own Parent
                        // property hides. A tab still held by another TabControl is taken out
                        // first, because an element can have only one logical parent.
                        System.Windows.Controls.TabControl oldParent = ((FrameworkElement)tab).Parent as System.Windows.Controls.TabControl;
                        if (oldParent != null)
                        {
                            oldParent.Items.Remove(tab);
                        }
                        base.Items.Add(tab);
                    }

                    if (mNotifyPropertyChange != null)
                    {
                        mNotifyPropertyChange.OnPropertyChanged("Tabs");
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected tab.
        /// </summary>
        public MultiOscilloscopeTab SelectedTab
        {
            get
            {
                return mSelectedTab;
            }
            set
            {
                // SelectTab below re-enters OnSelectionChanged. Because mSelectedTab is already
                // updated, it sees no difference, so this setter does not raise
                // SelectedTabChanged.
                if (mSelectedTab != value)
                {
                    if (mNotifyPropertyChange != null)
                    {
                        mNotifyPropertyChange.OnPropertyChanging("SelectedTab");
                    }
                    mSelectedTab = value;
                    this.SelectTab(mSelectedTab);
                    if (mNotifyPropertyChange != null)
                    {
                        mNotifyPropertyChange.OnPropertyChanged("SelectedTab");
                    }
                }
            }
        }

        internal double TabsHeaderHeight
        {
            get
            {
                if (TabsInternal.Count > 0)
                {
                    // Uses the first tab's rendered height. This is 0 when there are no tabs and
                    // before layout.
                    return TabsInternal[0].RenderSize.Height;
                }
                return 0;
            }
        }

        internal INotifyPropertyChange NotifyPropertyChange
        {
            get
            {
                return mNotifyPropertyChange;
            }
            set
            {
                mNotifyPropertyChange = value;
            }
        }

        internal NORREFEN.Ixdalin.Controls.MultiOscilloscope WrappedParent
        {
            get
            {
                return mWrappedParent;
            }
            set
            {
                mWrappedParent = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiOscilloscope" /> class.
        /// </summary>
        public MultiOscilloscope()
        {
            InitializeComponent();
            mTabs = new ReadOnlyCollection<MultiOscilloscopeTab>(TabsInternal);
        }

        /// <summary>
        /// Releases all the resources used by the current instance.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Override point for subclasses. disposing is true when called from Dispose().
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Raises the <see cref="TabAdded" /> event.
        /// </summary>
        /// <param name="e">A <see cref="MultiOscilloscopeTabEventArgs" /> that contains the event data.</param>
        private void OnTabAdded(MultiOscilloscopeTabEventArgs e)
        {
            // Adds the tab itself before raising the event, so handlers see it in Tabs and Items
            // with its back-references set.
            this.TabsInternal.Add(e.Tab);
            this.Items.Add(e.Tab);
            e.Tab.MultiOscilloscope = this;
            e.Tab.Parent = mWrappedParent;
            // The first tab is selected automatically. This goes through OnSelectionChanged and
            // raises SelectedTabChanged.
            if (this.Items.Count == 1)
            {
                this.SelectedIndex = 0;
            }
            if (this.TabAdded != null)
            {
                this.TabAdded(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="TabRemoved" /> event.
        /// </summary>
        /// <param name="e">A <see cref="MultiOscilloscopeTabEventArgs" /> that contains the event data.</param>
        private void OnTabRemoved(MultiOscilloscopeTabEventArgs e)
        {
            this.TabsInternal.Remove(e.Tab);
            this.Items.Remove(e.Tab);
            // Only back-references that still point here are cleared, so a tab already taken over
            // by another owner keeps them.
            if (e.Tab.MultiOscilloscope == this)
            {
                e.Tab.MultiOscilloscope = null;
            }
            if (e.Tab.Parent == mWrappedParent)
            {
                e.Tab.Parent = null;
            }
            if (this.TabRemoved != null)
            {
                this.TabRemoved(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="SelectedTabChanged" /> event.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs" /> that contains the event data.</param>
        private void OnSelectedTabChanged(EventArgs e)
        {
            if (this.SelectedTabChanged != null)
            {
                this.SelectedTabChanged(this, e);
            }
        }

        /// <summary>
        /// Invoked when the close button was clicked.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A <see cref="RoutedEventArgs" /> that contains the event data.</param>
        private void PART_Close_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                MultiOscilloscopeTab tab = button.Tag as MultiOscilloscopeTab;
                // Tag is bound to the MultiOscilloscopeTab that hosts the header. Tabs not owned
                // here are ignored, and the user must answer Yes. Unlike RemoveTabs, this path
                // raises no property-change notifications.
                if (tab != null && this.TabsInternal.Contains(tab) && NORREFEN.Ixdalin.CustomMessageBox.ShowSync(NORREFEN.Ixdalin.WindowTypes.QuestionWindow, NORREFEN.Ixdalin.HeaderImages.Question, "Are you sure you want to delete the tab?", System.String.Empty, false, false) == System.Windows.Forms.DialogResult.Yes)
                {
                    this.OnTabRemoved(new MultiOscilloscopeTabEventArgs(tab));
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="System.Windows.Controls.Primitives.Selector.SelectionChanged" /> routed event.
        /// </summary>
        /// <param name="e">A <see cref="SelectionChangedEventArgs" /> that contains the event data.</param>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            // SelectionChanged is routed and bubbles up from selectors nested inside the tabs, so
            // only this control's own changes update mSelectedTab. Base still runs for all of
            // them.
            if (e.Source == this)
            {
                MultiOscilloscopeTab selectedTab = null;
                // Only the first added item counts. If there is none, nothing is selected.
                if (e.AddedItems.Count >= 1)
                {
                    selectedTab = e.AddedItems[0] as MultiOscilloscopeTab;
                }
                if (mSelectedTab != selectedTab)
                {
                    mSelectedTab = selectedTab;
                    this.OnSelectedTabChanged(EventArgs.Empty);
                }
            }
            base.OnSelectionChanged(e);
        }

        /// <summary>
        /// Creates a new <see cref="MultiOscilloscopeTab" /> instance with the specified parameters.
        /// </summary>
        /// <param name="columns">The number of columns.</param>
        /// <param name="rows">The number of rows.</param>
        /// <returns>A new <see cref="MultiOscilloscopeTab" />.</returns>
        private MultiOscilloscopeTab CreateTab(int columns, int rows)
        {
            MultiOscilloscopeTab tab = new MultiOscilloscopeTab(columns, rows);
            tab.MultiOscilloscope = this;
            tab.Parent = mWrappedParent;
            // Numbering uses the count before adding, so the first tab is "Tab 0". Numbers can
            // repeat after removals.
            tab.Header = "Tab " + TabsInternal.Count.ToString(System.Globalization.CultureInfo.CurrentCulture);

            if (mNotifyPropertyChange != null)
            {
                mNotifyPropertyChange.OnPropertyChanging("Tabs");
            }

            this.OnTabAdded(new MultiOscilloscopeTabEventArgs(tab));

            if (mNotifyPropertyChange != null)
            {
                mNotifyPropertyChange.OnPropertyChanged("Tabs");
            }
            return tab;
        }

        /// <summary>
        /// Selects the specified tab.
        /// </summary>
        /// <param name="tab">The tab to select. Can be <b>null</b>.</param>
        private void SelectTab(MultiOscilloscopeTab tab)
        {
            if (tab == null)
            {
                this.SelectedIndex = -1;
                return;
            }
            // A tab that is not in Items gives -1 and clears the selection.
            this.SelectedIndex = this.Items.IndexOf(tab);
        }

        /// <summary>
        /// Adds a tab with 1 oscilloscope to the collection of <see cref="Tabs" />.
        /// </summary>
        /// <returns>The newly created <see cref="MultiOscilloscopeTab" />.</returns>
        public MultiOscilloscopeTab AddTab1Osci()
        {
            return this.CreateTab(1, 1);
        }

        /// <summary>
        /// Adds a tab with 2 oscilloscopes to the collection of <see cref="Tabs" />.
        /// </summary>
        /// <returns>The newly created <see cref="MultiOscilloscopeTab" />.</returns>
        public MultiOscilloscopeTab AddTab2Osci()
        {
            // Arguments are columns, then rows: one column of two plots.
            return this.CreateTab(1, 2);
        }

        /// <summary>
        /// Adds a tab with 4 oscilloscopes to the collection of <see cref="Tabs" />.
        /// </summary>
        /// <returns>The newly created <see cref="MultiOscilloscopeTab" />.</returns>
        public MultiOscilloscopeTab AddTab4Osci()
        {
            // One column of four plots.
            return this.CreateTab(1, 4);
        }

        /// <summary>
        /// Adds a tab with 8 oscilloscopes to the collection of <see cref="Tabs" />.
        /// </summary>
        /// <returns>The newly created <see cref="MultiOscilloscopeTab" />.</returns>
        public MultiOscilloscopeTab AddTab8Osci()
        {
            // Two columns by four rows.
            return this.CreateTab(2, 4);
        }

        /// <summary>
        /// Adds a tab with 16 oscilloscopes to the collection of <see cref="Tabs" />.
        /// </summary>
        /// <returns>The newly created <see cref="MultiOscilloscopeTab" />.</returns>
        public MultiOscilloscopeTab AddTab16Osci()
        {
            // Four columns by four rows.
            return this.CreateTab(4, 4);
        }

        /// <summary>
        /// Adds the specified tabs to the collection of <see cref="Tabs" />.
        /// </summary>
        /// <param name="tabs">An array of tabs to add.</param>
        public void AddTabs(params MultiOscilloscopeTab[] tabs)
        {
            if (tabs == null)
            {
                return;
            }

            // Null entries and tabs already present are skipped. One notification pair covers the
            // batch, even when nothing is added. A null array raises none.
            if (mNotifyPropertyChange != null)
            {
                mNotifyPropertyChange.OnPropertyChanging("Tabs");
            }

            foreach (MultiOscilloscopeTab tab in tabs)
            {
                if (tab != null && !TabsInternal.Contains(tab))
                {
                    this.OnTabAdded(new MultiOscilloscopeTabEventArgs(tab));
                }
            }

            if (mNotifyPropertyChange != null)
            {
                mNotifyPropertyChange.OnPropertyChanged("Tabs");
            }
        }

        /// <summary>
        /// Removes the specified tabs from the collection of <see cref="Tabs" />.
        /// </summary>
        /// <param name="tabs">An array of tabs to remove.</param>
        public void RemoveTabs(params MultiOscilloscopeTab[] tabs)
        {
            if (tabs == null)
            {
                return;
            }

            // Same rules as AddTabs. Null entries and tabs not present are skipped.
            if (mNotifyPropertyChange != null)
            {
                mNotifyPropertyChange.OnPropertyChanging("Tabs");
            }

            foreach (MultiOscilloscopeTab tab in tabs)
            {
                if (tab != null && TabsInternal.Contains(tab))
                {
                    this.OnTabRemoved(new MultiOscilloscopeTabEventArgs(tab));
                }
            }

            if (mNotifyPropertyChange != null)
            {
                mNotifyPropertyChange.OnPropertyChanged("Tabs");
            }
        }
    }
}
