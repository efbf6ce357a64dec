/*
 * A progress bar drawn as a bordered box, with the designer's label2 as the fill whose width
 * tracks the value. pxstep is pixels per unit, (Width − 6) / (MaxValue − MinValue). It is
 * recomputed by the MaxValue and MinValue setters and on Resize. Value and PerformStep set the
 * fill width to the value times pxstep, and only PerformStep caps the value at MaxValue. OnPaint
 * and the resize handler draw the border with broderColor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Sun.WebExam.BusinessLogic.Controls
{
    public partial class SunProgressBar : UserControl
    {

        /// <summary>
        /// 最大值
        /// </summary>
        private int maxValue;
        /// <summary>
        /// 最小值
        /// </summary>
        private int minValue;
        /// <summary>
        /// 步长
        /// </summary>
        private int step;
        /// <summary>
        /// 控件的新增宽度
        /// </summary>
        private int widthpx;
        /// <summary>
        /// 百分比步长
        /// </summary>
        private float pstep;
        /// <summary>
        /// 百分比转换为控件的宽度的步长
        /// </summary>
        private float pxstep;
        /// <summary>
        /// 控件的变换宽度
        /// </summary>
        private float w;

        /// <summary>
        /// maxValue and minValue are set here without their setters, so pxstep stays 0 until
        /// MaxValue, MinValue or a resize recomputes it. Until then, any Value gives an empty fill.
        /// </summary>
        public SunProgressBar()
        {
            InitializeComponent();
            maxValue = 100;
            minValue = 0;
            this.BackColors = Color.White;
            this.BroderColor = Color.Black;
            this.Color = Color.Black;
            // The fill starts empty whatever width the designer gave label2.
            label2.Width = 0;
        }

        /// <summary>
        /// 设置进度条的背景颜色
        /// </summary>
        [CategoryAttribute("进度条外观")]
        [DescriptionAttribute("控件背景颜色")]
        public Color BackColors
        {
            set
            {
                this.BackColor = value;
            }
            get
            {
                return this.BackColor;
            }
        }

        /// <summary>
        /// 设置前景颜色
        /// </summary>
        [CategoryAttribute("进度条外观")]
        [DescriptionAttribute("滚动条颜色")]
        public Color Color
        {
            set
            {
                this.label2.BackColor = value;
            }
            get
            {
                return this.label2.BackColor;
            }
        }

        /// <summary>
        /// 进度条的最大值属性
        /// </summary>
        [CategoryAttribute("进度条外观")]
        [DescriptionAttribute("最大值")]
        public int MaxValue
        {
            set
            {
                this.maxValue = value;
                // With the default Width 320 the track is 314 px, so a range of 0 to 100 gives
                // 3.14 px per unit. If MaxValue equals MinValue, the float division gives an
                // infinite step rather than an exception.
                this.widthpx = this.Width - 6;
                float i = Convert.ToSingle(maxValue - minValue);
                this.pstep = 1.0f / i;
                pxstep = widthpx * pstep;
            }
            get
            {
                return maxValue;
            }

        }

        /// <summary>
        /// 进度条的最小值属性
        /// </summary>
        [CategoryAttribute("进度条外观")]
        [DescriptionAttribute("最小值")]
        public int MinValue
        {
            set
            {
                this.minValue = value;
                this.widthpx = this.Width - 6;
                float i = Convert.ToSingle(maxValue - minValue);
                this.pstep = 1.0f / i;
                pxstep = widthpx * pstep;

            }
            get
            {

                return minValue;
            }
        }

        /// <summary>
        /// 当前状态条的步长
        /// </summary>
        [CategoryAttribute("进度条外观")]
        [DescriptionAttribute("步长")]
        public int Step
        {
            set
            {
                this.step = value;
            }
            get
            {
                return step;
            }
        }

        /// <summary>
        /// 进度条当前值值
        /// </summary>
        private int values = 0;
        [DescriptionAttribute("设置或获取值")]
        [CategoryAttribute("进度条外观")]
        public int Value
        {
            set
            {
                // The value is neither clamped nor offset by minValue: 50 gives 157 px in the
                // example above, and 150 gives 471 px, wider than the frame.
                this.label2.Width = Convert.ToInt32(value * pxstep);
                this.values = value;
            }
            get
            {
                return values;
            }

        }

        /// <summary>
        /// 当前状态条增长
        /// </summary>
        public void PerformStep()
        {
            // Capped at maxValue, so a step of 10 from 95 stops at 100.
            this.values = Math.Min(this.values + this.step, this.maxValue);
            this.w = this.values * pxstep;
            this.label2.Width = Convert.ToInt32(w);
        }

        /// <summary>
        /// 重写onPaint方法
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // A 2 px pen drawn 3 px inside the edges, matching the 6 px subtracted from the track
            // width.
            Pen p = new Pen(broderColor, 2);

            g.Clear(this.BackColor);
            g.DrawRectangle(p, 3, 3, this.Width - 6, this.Height - 6);
        }

        /// <summary>
        /// 设置控件大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SunProgressBar_Resize(object sender, EventArgs e)
        {
            // The step is recomputed for the new width, but label2's width is not updated until
            // the next Value or PerformStep call.
            this.widthpx = this.Width - 6;
            float i = Convert.ToSingle(maxValue - minValue);
            this.pstep = 1.0f / i;
            this.pxstep = widthpx * pstep;

            Pen p = new Pen(broderColor, 2);
            // Draws the border immediately through CreateGraphics rather than waiting for OnPaint.
            Graphics g = this.CreateGraphics();
            g.Clear(this.BackColor);
            g.DrawRectangle(p, 3, 3, this.Width - 6, this.Height - 6);

        }

        /// <summary>
        /// 控件的边框颜色
        /// </summary>
        private Color broderColor;
        [DescriptionAttribute("边框颜色")]
        [CategoryAttribute("进度条外观")]
        public Color BroderColor
        {
            set
            {
                broderColor = value;
                // Invalidate makes OnPaint redraw the border in the new color.
                this.Invalidate();
            }
            get
            {
                return broderColor;
            }
        }
    }
}
