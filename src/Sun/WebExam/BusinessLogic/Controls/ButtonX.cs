/*
 * Draws a button from a background image scaled to the control's size with centered text, and
 * swaps to a hover or pressed image on mouse enter and mouse down. OnMouseUp repaints the normal
 * image, and OnMouseLeave redraws it from the cached bitmap. That bitmap, bt, is created only in
 * OnPaint when a BackgroundImage is set; OnMouseLeave draws it, and ZsRegion needs it before it
 * will act. ZsRegion shapes the control's Region from bt, OnResize sets the Region to the clip
 * bounds, and OnMove only clears the flag. Nothing is drawn by OnPaint when BackgroundImage is
 * null.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Sun.WebExam.BusinessLogic.Controls
{
    /// <summary>
    /// 自定义button控件
    /// </summary>
    public class ButtonX : Control
    {

        /// <summary>
        /// Backing store for the overridden Text, kept here rather than in the base control.
        /// </summary>
        private string text = "";//初始化Text属性
        /// <summary>
        /// Scaled copy of BackgroundImage from the last paint, drawn again by OnMouseLeave.
        /// </summary>
        private Bitmap bt;//用于保存控件背景图片的bitmap对象
        private bool isRegion = false;//标志控件是否被修成异形

        //1.重写OnPaint方
        protected override void OnPaint(PaintEventArgs e)
        {
            //1.1当控件设置有背景图片的时候进行绘制
            if (BackgroundImage != null)
            {
                // Paints through a new Graphics from CreateGraphics rather than e.Graphics.
                Graphics g = base.CreateGraphics();
                g.Clear(this.BackColor);
                //用当前控件的尺寸对背景图片实例化
                bt = new Bitmap(this.BackgroundImage, base.Size);
                //向控件画图
                g.DrawImage(bt, 0, 0);
                //文字填充笔刷
                SolidBrush sb = new SolidBrush(this.ForeColor);

                //计算文本长度
                int length = 0;
                // Characters below 255 count 2 and others count 1, so "OK" gives 4 and two CJK
                // characters give 2.
                for (int i = 0; i < this.text.Length; i++)
                {
                    if (this.text[i] < 255)
                        length += 2;
                    else
                        length++;
                }
                //计算文本的初始答应为止
                PointF point = GetTextLocation(base.Width, base.Height, length, this.Font.SizeInPoints);

                // Draws this.Text, which returns the private text field.
                g.DrawString(this.Text, this.Font, sb, point);

                //设置文本的消除锯齿
                g.SmoothingMode = SmoothingMode.AntiAlias;

                g.Dispose();


            }
        }

        public override string Text
        {
            get
            {
                return this.text;
            }

            set
            {
                this.text = value;
                // Invalidate queues OnPaint, so a new caption shows without another call.
                base.Invalidate();
            }
        }

        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        /// <summary>
        /// The font size in points becomes a pixel width at 96 per inch: 9 pt gives 12 px. With a
        /// length of 4 the text is 48 px wide, so a 100×30 control places it at (26, 9).
        /// </summary>
        private PointF GetTextLocation(int width, int heigth, int length, float size)
        {
            //获取字体的宽,为像素单位
            float fontWidth = (size * 1.0f / 72) * 96;
            float textWidth = length * fontWidth;
            //获取字体的高
            float textHeigth = fontWidth;
            //计算字符串在字符串在控件中的偏移值
            float x = (width - textWidth) / 2;
            float y = (heigth - textHeigth) / 2;

            // The position is kept at least 3 px from the top-left, even when the text is wider or
            // taller than the control.
            if (x < 3) x = 3;
            if (y < 3) y = 3;
            PointF point = new PointF(x, y);
            return point;

        }

        /// <summary>
        /// The base background painting is never called; the client area is filled white every
        /// time.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            Graphics g = pevent.Graphics;
            g.FillRectangle(Brushes.White, 0, 0, base.Width, base.Height);
        }

        /// <summary>
        /// 调整控件的大小
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (this.BackgroundImage != null)
            {

                //调整控件绘图区域
                base.Region = new Region(this.CreateGraphics().ClipBounds);
                base.Invalidate();

            }
        }
        //移动控件事件
        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
            // Only the flag is cleared; the Region itself is not changed.
            this.isRegion = false;//恢复成矩形控件
        }

        /// <summary>
        /// 处理控件被修成异形之后鼠标离开事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (BackgroundImage != null)
            {
                Graphics g = base.CreateGraphics();
                g.Clear(this.BackColor);
                // bt comes from the last OnPaint, so this repaints the normal image without
                // scaling it again.
                g.DrawImage(bt, 0, 0);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Dispose();

            }
        }

        public bool ZsRegion
        {
            set
            {
                // The setter does nothing until bt exists. Setting false only clears the flag and
                // leaves the current Region in place.
                if (bt != null)
                {
                    this.isRegion = value;
                    if (value == true)
                    {
                        // Builds the Region from bt through SetControl and assigns a clone of the
                        // result.
                        base.Region = Sun.WebExam.BusinessLogic.Drawing.BitMapColorChange.SetControl(bt, 600, 5, 2).Clone();
                    }
                }
            }
            get
            {
                return this.isRegion;
            }
        }

        private Image moEventImage = null;
        /// <summary>
        /// 设置控件鼠标经过背景图片
        /// </summary>
        public Image MoEventImage
        {
            set
            {

                moEventImage = value;
            }
            get
            {
                return moEventImage;
            }

        }
        private Image moPressImage = null;
        /// <summary>
        /// 设置控件鼠标被按下的背景图片
        /// </summary>
        public Image MoPressImage
        {
            set
            {

                moPressImage = value;
            }
            get
            {
                return moPressImage;
            }

        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (moEventImage != null)
            {
                Graphics g = base.CreateGraphics();
                g.Clear(this.BackColor);
                // The hover image is scaled to the current size every time the mouse enters.
                Bitmap tmp_bt = new Bitmap(moEventImage, base.Size);
                g.DrawImage(tmp_bt, 0, 0);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Dispose();

            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (moPressImage != null)
            {
                Graphics g = base.CreateGraphics();
                g.Clear(this.BackColor);
                Bitmap tmp_bt = new Bitmap(moPressImage, base.Size);
                g.DrawImage(tmp_bt, 0, 0);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Dispose();

            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Invalidate runs OnPaint, which redraws the normal background over the pressed image.
            base.Invalidate();
        }


    }
}
