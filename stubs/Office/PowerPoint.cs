// Stand-in for the Microsoft PowerPoint COM interop (Microsoft.Office.Interop.PowerPoint) that
// PPTClass grades with. PowerPoint itself can't be had here: a presentation opened through it has
// no slides, so a PowerPoint operation question grades as not done.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
	public enum PpMouseActivation { ppMouseClick = 1 }
	public enum PpActionType { ppActionNone = 0 }
	public enum PpEntryEffect { ppEffectNone = 0 }

	public class Application
	{
		public string Version = "11.0";
		public Presentations Presentations = new Presentations();
		/// <summary>
		/// Quit does nothing here, whereas PowerPoint's Quit closes the application.
		/// </summary>
		public void Quit() { }
	}

	public class Presentations
	{
		/// <summary>
		/// The file name and flags are ignored, and an empty Presentation is always returned;
		/// PowerPoint opens the file and raises an error for a missing one.
		/// </summary>
		public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow) { return new Presentation(); }
		public Presentation OpenOld(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow) { return new Presentation(); }
	}

	public class Presentation
	{
		public Slides Slides = new Slides();
		public void Close() { }
	}

	public class Slides
	{
		public int Count { get { return 0; } }
		/// <summary>
		/// Any index gives a new empty Slide, whereas PowerPoint raises an error for an index
		/// outside 1 to Count.
		/// </summary>
		public Slide this[int Index] { get { return new Slide(); } }
	}

	public class Slide
	{
		public System.Collections.Generic.List<Shape> Shapes = new System.Collections.Generic.List<Shape>();
		public SlideShowTransition SlideShowTransition = new SlideShowTransition();
		public ShapeRange Background = new ShapeRange();
	}

	public class SlideShowTransition { public PpEntryEffect EntryEffect; }

	public class Shape
	{
		public MsoShapeType Type;
		public MsoTriState HasTextFrame = MsoTriState.msoTrue;
		public TextFrame TextFrame = new TextFrame();
		public TextEffectFormat TextEffect = new TextEffectFormat();
		public AnimationSettings AnimationSettings = new AnimationSettings();
		public LineFormat Line = new LineFormat();
		public ActionSettings ActionSettings = new ActionSettings();
	}

	public class ShapeRange { public FillFormat Fill = new FillFormat(); }
	public class FillFormat { public ColorFormat ForeColor = new ColorFormat(); }
	public class LineFormat { public ColorFormat ForeColor = new ColorFormat(); }
	public class ColorFormat { public int RGB; }
	public class TextFrame { public MsoTextOrientation Orientation; public TextRange TextRange = new TextRange(); }
	public class TextRange { public string Text = ""; public Font Font = new Font(); }
	public class Font { public ColorFormat Color = new ColorFormat(); }
	public class TextEffectFormat { public string Text = ""; }
	public class AnimationSettings { public PpEntryEffect EntryEffect; }
	public class ActionSettings { public ActionSetting this[PpMouseActivation Index] { get { return new ActionSetting(); } } }
	public class ActionSetting { public PpActionType Action; public Hyperlink Hyperlink = new Hyperlink(); }
	public class Hyperlink { public string Address = ""; }
}
