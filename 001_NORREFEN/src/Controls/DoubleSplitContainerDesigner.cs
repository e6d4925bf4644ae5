/*
 * Designer for DoubleSplitContainer that registers its four logical panels, which belong to the
 * two inner containers, as design surfaces named Panel1 to Panel4. Dropped controls therefore land
 * in those panels. The container itself accepts no children and no lasso selection. It takes mouse
 * input at design time unless it is inherited read-only, so its splitters can be dragged.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms.Design;

namespace NORREFEN.Controls
{
    public class DoubleSplitContainerDesigner : ParentControlDesigner
    {
        private DoubleSplitContainer DoubleSplitContainer;

        protected override bool AllowControlLasso
        {
            get { return false; }
        }

        public override bool CanParent(System.Windows.Forms.Control control)
        {
            //Disable Drag and Drop of controls to the DoubleSplitContainer
            return false;
        }

        protected override bool GetHitTest(Point point)
        {
            return InheritanceAttribute != InheritanceAttribute.InheritedReadOnly;
        }

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            AutoResizeHandles = true;
            // The component must be a DoubleSplitContainer, and EnableDesignMode then needs all
            // four panels to be non-null.
            DoubleSplitContainer = component as DoubleSplitContainer;

            //Inform the Designer that the inner panels can accept child DsControls.
            EnableDesignMode(DoubleSplitContainer.Panel1, "Panel1");
            EnableDesignMode(DoubleSplitContainer.Panel2, "Panel2");
            EnableDesignMode(DoubleSplitContainer.Panel3, "Panel3");
            EnableDesignMode(DoubleSplitContainer.Panel4, "Panel4");
        }
    }
}
