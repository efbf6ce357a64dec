// Stand-in for Lorririx.API.Video.FmControlPanel, the camera (video capture) window that
// FmStudentInfor.btnPlay opens. There is no camera here: the "frame" is a picture file the user
// picks; 拍照 sends its bytes through SendMsg, the way the camera sent a grabbed frame.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Lorririx.API.Video
{
	public class FmControlPanel : System.Windows.Forms.Form
	{
		public delegate void DelegateOfSendMsg(byte[] photo);
		public event DelegateOfSendMsg SendMsg;

		private byte[] frame=null;
		private PictureBox pbFrame=new PictureBox();
		private Button btnOpen=new Button();
		private Button btnCapture=new Button();
		private Button btnExit=new Button();
		private OpenFileDialog ofdFrame=new OpenFileDialog();

		public FmControlPanel()
		{
			pbFrame.Location=new Point(8,8);
			pbFrame.Size=new Size(240,300);
			pbFrame.BorderStyle=BorderStyle.FixedSingle;
			pbFrame.SizeMode=PictureBoxSizeMode.Zoom;
			btnOpen.Text="选择图片";
			btnOpen.SetBounds(8,316,76,25);
			btnOpen.Click+=new EventHandler(btnOpen_Click);
			btnCapture.Text="拍照";
			btnCapture.SetBounds(90,316,76,25);
			btnCapture.Click+=new EventHandler(btnCapture_Click);
			btnExit.Text="关闭";
			btnExit.SetBounds(172,316,76,25);
			btnExit.Click+=new EventHandler(btnExit_Click);
			ofdFrame.Filter="图片|*.jpg;*.jpeg;*.bmp;*.gif;*.png";
			Controls.AddRange(new Control[]{pbFrame,btnOpen,btnCapture,btnExit});
			ClientSize=new Size(256,350);
			FormBorderStyle=FormBorderStyle.FixedToolWindow;
			Text="拍照";
		}

		private void btnOpen_Click(object sender, EventArgs e)
		{
			if(ofdFrame.ShowDialog()!=DialogResult.OK)
				return;
			frame=File.ReadAllBytes(ofdFrame.FileName);
			pbFrame.Image=Image.FromStream(new MemoryStream(frame));
		}

		private void btnCapture_Click(object sender, EventArgs e)
		{
			if(frame!=null && SendMsg!=null)
				SendMsg(frame);
		}

		private void btnExit_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
