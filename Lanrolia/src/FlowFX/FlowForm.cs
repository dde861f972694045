using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lanrolia.FlowFX
{
	/// <summary>
	/// Summary description for FlowForm.
	/// </summary>
  public class FlowForm : Form
  {
    #region Fields
    /// <summary>
    /// This field is static, so one navigator is shared by every FlowForm. It is created with the
    /// first FlowForm constructed.
    /// </summary>
    private static FlowNavigator flow;
    private bool closed;
    private Size size;

    internal string realText = "";
    #endregion

    #region Ctors
    /// <summary>
    /// Default Constructor
    /// </summary>
    public FlowForm()
    {
      this.closed = false;
      if (flow == null)
        flow = new FlowNavigator (this);
    }
    #endregion

    #region Properties

    /// <summary>
    /// <see cref="Lanrolia.FlowFX.FlowNavigator"/> <see cref="Lanrolia.FlowFX.FlowNavigator"/>
    /// </summary>
    public FlowNavigator FlowNavigator
    {
      get { return flow; }
    }
    #endregion

    #region Methods
    internal void FlowClose (bool recursive)
    {
      // Set before Close so that OnClosing does not call ForceBack for a close the navigator
      // started itself.
      this.closed = true;
      if (recursive)
      {
        // On a form shown with ShowDialog, Abort becomes the value ShowDialog returns.
        this.DialogResult = DialogResult.Abort;
      }
      this.Close ();
    }

    /// <summary>
    /// Layout Method. Calls by <see cref="OnResize"/>.
    /// </summary>
    protected virtual void Layout()
    {
    }
    #endregion

    #region Events
    /// <summary>
    /// Implementation <see cref="System.Windows.Forms.Form.OnClosing"/>
    /// </summary>
    /// <param name="e"><see cref="System.ComponentModel.CancelEventArgs"/> e</param>
    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
      base.OnClosing (e);
      // A close the navigator did not start, such as from the title-bar button, is routed through
      // ForceBack.
      if (!this.closed)
      {
        this.FlowNavigator.ForceBack ();
      }
    }

    /// <summary>
    /// Implementation <see cref="Form.OnKeyPress"/>
    /// </summary>
    /// <param name="args"><see cref="KeyPressEventArgs"/> args</param>
    protected override void OnKeyPress(KeyPressEventArgs args)
    {
      base.OnKeyPress(args);
      if (args.KeyChar == (char)Keys.Escape)
      {
        this.FlowNavigator.Back ();
        args.Handled = true;
      }
    }

    /// <summary>
    /// Implementation <see cref="System.Windows.Forms.Form.OnLoad"/>
    /// </summary>
    /// <param name="args"><see cref="System.EventArgs"/> args</param>
    protected override void OnLoad(EventArgs args)
    {
      base.OnLoad (args);
    }

    /// <summary>
    /// Implementation <see cref="System.Windows.Forms.Control.OnResize"/>
    /// </summary>
    /// <param name="args"><see cref="System.EventArgs"/> args</param>
    protected override void OnResize(EventArgs args)
    {
      base.OnResize (args);

      // size starts at 0x0, so the first resize to a non-empty client area calls Layout. After
      // that, Layout runs only when the client size actually changes.
      if ((this.size.Height != this.ClientSize.Height) || (this.size.Width != this.ClientSize.Width))
      {
        this.size = this.ClientSize;
        this.Layout();
      }
    }
    #endregion
  }
}
