using System;
using System.Windows.Forms;

#if !NO_APL_ERROR
using Telsalin.Diagnostics;
#endif

public class TelsalinControlContainer : ContainerControl
{
  Control Inner;

  void resize_inner(object sender, EventArgs e)
  {
    Inner.Width = this.Width;
    Inner.Height = this.Height;
  }

  public TelsalinControlContainer(Control inner)
  {
    bool fail = true;
    try
    {
      Inner = inner;
      this.Resize += new EventHandler(resize_inner);
      Inner.Left = 0;
      Inner.Top = 0;
      this.Controls.Add(inner);
      fail = false;
    }
    finally
    {
      if(fail)
      {
        Dispose(true);
      }
    }
  }
}
