/*
 * A DataGridView whose OnMouseDown override is empty, so neither the base grid's mouse-down
 * handling nor MouseDown subscribers run; the designer container is disposed with the grid.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.SA.Graph
{
	#region MouseDisabledDataGridView
	public class MouseDisabledDataGridView : DataGridView
	{
		private System.ComponentModel.IContainer components = null;

		public MouseDisabledDataGridView()
		{
			InitializeComponent();
		}

		#region overrides

		protected override void OnMouseDown(MouseEventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
	#endregion //MouseDisabledDataGridView
}
