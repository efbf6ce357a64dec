/*
 * Walks a Bitmap one pixel at a time with GetPixel, row by row. It either recolors matching pixels
 * in place or turns horizontal runs of pixels into a Region. Each SetControl and SetControlT
 * overload compares R+G+B (0 to 765) with coNum and unions a one-pixel-high RectangleF for every
 * run on the other side of that threshold, trimmed at both ends. SetControl(Bitmap,int,int,int)
 * and SetControlT(Bitmap,int,int) also sample inset start and end points on every third row into
 * the static PF array. Each of those calls replaces PF, so callers must read or copy it before the
 * next call.
 */
using System;
using System.Drawing;
using System.Collections;

namespace Sun.WebExam.BusinessLogic.Drawing
{
    public class BitMapColorChange
    {
        /// <summary>
        /// Holds the points from the latest call of one of the two point-collecting overloads, in
        /// scan order. It is shared by all callers, and the float overloads leave it as it is.
        /// </summary>
        public static  PointF[] PF;
        /// <summary>
        /// Recolors in place and returns the same Bitmap. The test is an exact string match on
        /// Color.Name. Colors from GetPixel are built from ARGB values, so their Name is hex ARGB
        /// text, and coName must be given in that form rather than as a known-color name.
        /// </summary>
        public static Bitmap SetmapColor(Bitmap btm,string coName,Color co2)
        {
            int height = 0, with = 0, r=0, g=0, b=0 ;
            while (height < btm.Size.Height)
            {
                with = 0;
                while (with < btm.Size.Width)
                {
                   
                    if(btm.GetPixel(with,height).Name==coName)               
                     btm.SetPixel(with,height,co2);                  
                    with++;
                }
                height++;
            }
            return btm;
        }
        /// <summary>
        /// Replaces each pixel whose R+G+B exceeds coNum. With coNum 700, white (765) becomes co2
        /// while (250,250,190) = 690 stays. A coNum of 765 or more changes nothing, and any
        /// negative coNum recolors every pixel.
        /// </summary>
        public static Bitmap SetMapColor(Bitmap btm,Int32 coNum,Color co2)
        {
            int height = 0, with = 0, r = 0, g = 0, b = 0;
            while (height < btm.Size.Height)
            {
                with = 0;
                while (with < btm.Size.Width)
                {

                    b = btm.GetPixel(with, height).B;
                    g = btm.GetPixel(with, height).G;
                    r = btm.GetPixel(with, height).R;
                    if((b+g+r)>coNum)
                    btm.SetPixel(with, height, co2);
                    
                    with++;
                }
                height++;
            }
            return btm;
        }
        /// <summary>
        /// The Region covers runs of pixels whose sum is at most coNum, each shrunk by 1+B on both
        /// sides. broderRon sets how far inside each run the PF points sit.
        /// </summary>
        public static Region SetControl(Bitmap btm,Int32 coNum,Int32 broderRon,Int32 B)
        {
            Region re= new Region();
            Graphics g= Graphics.FromImage(btm);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            ArrayList al= new ArrayList();
            re.MakeEmpty();
            g.Dispose();
            // Records whether the previous pixel was above coNum. It is not reset per row, so at
            // column 0 it still reflects the last pixel of the row before.
            bool isStrat=false;
            // Set when the open run's start point went into al, so a run that is too narrow only
            // pops a point it added itself.
            bool startAdded = false;
            RectangleF b;
            b=new RectangleF();
            b.Height=1;
            Int32 height = 0, with = 0, r = 0, g1 = 0, b1 = 0;
            while (height < btm.Size.Height)
            {
                with = 0;
                while (with < btm.Size.Width)
                {
                    b1 = btm.GetPixel(with, height).B;
                    g1 = btm.GetPixel(with, height).G;
                    r = btm.GetPixel(with, height).R;
                    // This branch is taken for a bright pixel or for the last column. Together
                    // with !isStrat it closes the open dark run, so a run touching the right edge
                    // still gets closed.
                    if (((b1 + g1 + r) > coNum) | (with == btm.Size.Width-1))//不是透明区域
                    {
                        if (!isStrat)//两点之间
                        {
                            // For a run from column s to e-1 closed at column e, X = s+1+B and the
                            // width is e-s-2-2B. For example, s=10, e=20, B=2 gives a rectangle
                            // from 13 to 17.
                            b.Width = Convert.ToSingle( with-b.X-1-B);
                            re.Union(b);
                            // Points are sampled only on rows 0, 3, 6 and so on. Take b.X 13 and
                            // broderRon 2. Ending at 20 gives 20-2-15 = 3 > 0, so (18, y) is
                            // added. Ending at 16 gives -1, so the start point (15, y) is removed
                            // instead.
                            if (height % 3 == 0)
                            {
                               if ((with != 0)&&( (with-broderRon-(b.X+broderRon))>0))
                                {
                                    PointF p = new PointF(with-broderRon, b.Y);
                                    al.Add(p);
                                }
                               else if (startAdded && (with != 0) && ((with - broderRon - (b.X + broderRon)) <= 0))
                               {
                                   al.RemoveAt(al.Count - 1);
                                
                               }
                          }
                         }
                        
                    }
                    else if (isStrat | (with == 0))
                    {
                        // A dark pixel after a bright one, or at column 0, opens a run. Its start
                        // point is stored only when the run does not begin at the left edge.
                        b.X = Convert.ToSingle(with)+1+B;
                        b.Y = Convert.ToSingle(height);
                        startAdded = (with != 0) && (height % 3) == 0;
                        if ((with != 0) && (height % 3) == 0)
                        {
                            PointF p = new PointF(b.X + broderRon, b.Y);
                            al.Add(p);
                        }
                        
                    }
                    isStrat = ((b1 + g1 + r) > coNum);
                    with++;
                }
                height++;
            }
            PF = new PointF[al.Count];
            for (int i = 0; i < PF.Length; i++)
            {
                PF[i] = (PointF)al[i];
            }
            return re;
        }
        /// <summary>
        /// Works like the four-argument SetControl with the test flipped: pixels below coNum
        /// separate the runs, so the Region covers runs whose sum is at least coNum. Each run is
        /// trimmed by exactly one pixel at both ends.
        /// </summary>
        public static Region SetControlT(Bitmap btm, Int32 coNum, Int32 broderRon)
        {
            Region re = new Region();
            Graphics g = Graphics.FromImage(btm);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            ArrayList al = new ArrayList();
            re.MakeEmpty();
            g.Dispose();
            bool isStrat = false;
            RectangleF b;
            b = new RectangleF();
            b.Height = 1;
            Int32 height = 0, with = 0, r = 0, g1 = 0, b1 = 0;
            while (height < btm.Size.Height)
            {
                with = 0;
                while (with < btm.Size.Width)
                {
                    b1 = btm.GetPixel(with, height).B;
                    g1 = btm.GetPixel(with, height).G;
                    r = btm.GetPixel(with, height).R;
                    if (((b1 + g1 + r) < coNum) | (with == btm.Size.Width - 1))//不是透明区域
                    {
                        if (!isStrat)//两点之间
                        {
                            // For a run from s to e-1, X = s+1 and the width is e-s-2. For
                            // example, s=10, e=20 gives X 11 and width 8.
                            b.Width = Convert.ToSingle(with - b.X-1);
                            re.Union(b);
                            if (height % 3 == 0)
                            {
                                if ((with != 0) && ((with - broderRon - (b.X + broderRon)) > 0))
                                {
                                    PointF p = new PointF(with-broderRon, b.Y);
                                    al.Add(p);
                                }
                                else if ((with != 0) && ((with - broderRon - (b.X + broderRon)) <= 0))
                                {
                                    al.RemoveAt(al.Count - 1);

                                }
                            }
                        }

                    }
                    else if (isStrat | (with == 0))
                    {
                        b.X = Convert.ToSingle(with) +1;
                        b.Y = Convert.ToSingle(height);
                        if ((with != 0) && ((height % 3) == 0))
                        {
                            PointF p = new PointF(b.X + broderRon, b.Y);
                            al.Add(p);
                        }

                    }
                    isStrat = ((b1 + g1 + r) < coNum);
                    with++;
                }
                height++;
            }
            PF = new PointF[al.Count];
            for (int i = 0; i < PF.Length; i++)
            {
                PF[i] = (PointF)al[i];
            }
            return re;
        }
        /// <summary>
        /// Collects no points: dark runs are inset by bean on each side, and a fractional bean
        /// trims part of a pixel. A call such as SetControl(bmp, n, 2) binds here, because the int
        /// overload needs four arguments.
        /// </summary>
        public static Region SetControl(Bitmap btm, Int32 coNum, float bean)
        {
            Region re = new Region();
            Graphics g = Graphics.FromImage(btm);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            re.MakeEmpty();
            g.Dispose();
            bool isStrat = false;
            RectangleF b;
            b = new RectangleF();
            b.Height = 1;
            Int32 height = 0, with = 0, r = 0, g1 = 0, b1 = 0;
            while (height < btm.Size.Height)
            {
                with = 0;
                while (with < btm.Size.Width)
                {
                    b1 = btm.GetPixel(with, height).B;
                    g1 = btm.GetPixel(with, height).G;
                    r = btm.GetPixel(with, height).R;
                    if (((b1 + g1 + r) > coNum) | (with == btm.Size.Width - 1))//不是透明区域
                    {
                        if (!isStrat)//两点之间
                        {
                            // A run from s to e-1 gives X = s+bean and width e-s-2·bean. For
                            // example, s=10, e=20, bean 0.5 spans 10.5 to 19.5.
                            b.Width = Convert.ToSingle(with - b.X -bean);
                            re.Union(b);
                        }

                    }
                    else if (isStrat | (with == 0))
                    {
                        b.X = Convert.ToSingle(with)+bean;
                        b.Y = Convert.ToSingle(height);
                      
                    }
                    isStrat = ((b1 + g1 + r) > coNum);
                    with++;
                }
                height++;
            }
            return re;
        }
        /// <summary>
        /// Like the float SetControl but keeps runs whose sum is at least coNum. Because
        /// SetControlT(Bitmap,int,int) also exists, an int third argument binds to that overload
        /// and rewrites PF. Only a float argument such as 0.5f reaches this one.
        /// </summary>
        public static Region SetControlT(Bitmap btm, Int32 coNum, float bean)
        {
            Region re = new Region();
            Graphics g = Graphics.FromImage(btm);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            re.MakeEmpty();
            g.Dispose();
            bool isStrat = false;
            RectangleF b;
            b = new RectangleF();
            b.Height = 1;
            Int32 height = 0, with = 0, r = 0, g1 = 0, b1 = 0;
            while (height < btm.Size.Height)
            {
                with = 0;
                while (with < btm.Size.Width)
                {
                    b1 = btm.GetPixel(with, height).B;
                    g1 = btm.GetPixel(with, height).G;
                    r = btm.GetPixel(with, height).R;
                    if (((b1 + g1 + r) < coNum) | (with == btm.Size.Width - 1))//不是透明区域
                    {
                        if (!isStrat)//两点之间
                        {
                            b.Width = Convert.ToSingle(with - b.X-bean);
                            re.Union(b);
                        }

                    }
                    else
                    {
                        // The two ifs set the same start, so a run opens after a separator or at
                        // column 0, as the else-if does in the other overloads.
                        if (isStrat)
                        {
                            b.X = Convert.ToSingle(with) + bean;
                            b.Y = Convert.ToSingle(height);
                        }
                        if (with == 0)
                        {
                            b.X = Convert.ToSingle(with) + bean;
                            b.Y = Convert.ToSingle(height);
                        }
                       
                    }                    
                    isStrat = ((b1 + g1 + r) < coNum);
                    with++;
                }
                height++;
            }
            return re;
        }

        public BitMapColorChange()
        {
        }
    }
}
