// Stand-in for the Microsoft Word COM interop (Interop.Word, namespace Word) that WordClass grades
// with. Word itself can't be had here: a document opened through it is empty and its properties
// keep neutral values (no text, no paragraphs, tables or shapes, zero sizes), so a Word operation
// question grades as not done.
using Microsoft.Office.Core;

namespace Word
{
	/// <summary>
	/// Builds a Word object tree whose children are fresh instances made in field initializers.
	/// Only ApplicationClass and Documents share state: Documents holds the application, so each
	/// Open call sets ActiveDocument to the document it returns.
	/// </summary>
	public enum WdSaveOptions { wdDoNotSaveChanges = 0 }
	public enum WdHeaderFooterIndex { wdHeaderFooterPrimary = 1 }
	public enum WdInlineShapeType { wdInlineShapePicture = 3 }
	public enum WdLineSpacing { wdLineSpaceSingle = 0, wdLineSpaceOnePointFive = 1, wdLineSpaceDouble = 2, wdLineSpaceAtLeast = 3, wdLineSpaceExactly = 4, wdLineSpaceMultiple = 5 }
	public enum WdEmphasisMark { wdEmphasisMarkNone = 0, wdEmphasisMarkOverSolidCircle = 1 }
	public enum WdColor { wdColorAutomatic = -16777216 }
	public enum WdUnderline { wdUnderlineNone = 0 }
	public enum WdAnimation { wdAnimationNone = 0 }
	public enum WdParagraphAlignment { }

	public class ApplicationClass
	{
		public string Version = "11.0";
		public Documents Documents;
		public Selection Selection = new Selection();
		public Options Options = new Options();
		public Document ActiveDocument;
		public ApplicationClass() { Documents = new Documents(this); }
		public ApplicationClass Application { get { return this; } }
		public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) { }
	}

	public class Documents
	{
		private ApplicationClass app;
		public Documents(ApplicationClass app) { this.app = app; }
		/// <summary>
		/// All arguments are ignored and no file is read, so a missing or unreadable path still
		/// gives an empty Document, where Word would fail to open it.
		/// </summary>
		public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles, ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
		{
			return app.ActiveDocument = new Document();
		}
		public Document Open2000(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles, ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible)
		{
			return app.ActiveDocument = new Document();
		}
	}

	public class Document
	{
		public Paragraphs Paragraphs = new Paragraphs();
		public Range Content = new Range();
		public PageSetup PageSetup = new PageSetup();
		public Sections Sections = new Sections();
		public Tables Tables = new Tables();
		public InlineShapes InlineShapes = new InlineShapes();
		public Shapes Shapes = new Shapes();
		public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) { }
	}

	public class Options { public bool AnimateScreenMovements; }

	public class Selection
	{
		public Find Find = new Find();
		public Font Font = new Font();
		public ParagraphFormat ParagraphFormat = new ParagraphFormat();
		public void SetRange(int Start, int End) { }
	}

	public class Find
	{
		/// <summary>The document is empty, so nothing is ever found.</summary>
		public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards, ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format, ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics, ref object MatchAlefHamza, ref object MatchControl)
		{
			return false;
		}
	}

	public class Font
	{
		public string Name = "";
		public float Size, Kerning, Position;
		public WdColor Color = WdColor.wdColorAutomatic;
		public int Bold, Italic, Superscript, Subscript, StrikeThrough, DoubleStrikeThrough, Shadow, Outline, Emboss, Engrave, SmallCaps, AllCaps, Hidden;
		public WdUnderline Underline;
		public WdAnimation Animation;
		public WdEmphasisMark EmphasisMark;
		public Borders Borders = new Borders();
	}

	public class Borders { public WdColor OutsideColor = WdColor.wdColorAutomatic; }
	public class ParagraphFormat { public WdParagraphAlignment Alignment; }

	public class Range
	{
		public string Text = "";
		public int Start, End;
	}

	public class Paragraphs
	{
		public int Count { get { return 0; } }
		/// <summary>
		/// Any index gives a new Paragraph, even while Count is 0, where Word raises an error for
		/// an index outside the collection.
		/// </summary>
		public Paragraph this[int Index] { get { return new Paragraph(); } }
	}

	public class Paragraph
	{
		public float LeftIndent, RightIndent, FirstLineIndent, SpaceBefore, SpaceAfter, LineSpacing;
		public WdParagraphAlignment Alignment;
		public WdLineSpacing LineSpacingRule;
		public Range Range = new Range();
	}

	public class Sections { public Section this[int Index] { get { return new Section(); } } }

	public class Section
	{
		public HeadersFooters Headers = new HeadersFooters(), Footers = new HeadersFooters();
		public PageSetup PageSetup = new PageSetup();
	}

	public class HeadersFooters { public HeaderFooter this[WdHeaderFooterIndex Index] { get { return new HeaderFooter(); } } }

	public class HeaderFooter
	{
		public Range Range = new Range();
		public PageNumbers PageNumbers = new PageNumbers();
	}

	public class PageNumbers { public int StartingNumber; }

	public class PageSetup
	{
		public float TopMargin, BottomMargin, LeftMargin, RightMargin, Gutter, HeaderDistance, FooterDistance, PageWidth, PageHeight;
		public bool GutterOnTop;
		public TextColumns TextColumns = new TextColumns();
	}

	public class TextColumns { public int Count; }

	public class Tables
	{
		public int Count { get { return 0; } }
		public Table this[int Index] { get { return new Table(); } }
	}

	public class Table { public Rows Rows = new Rows(); public Columns Columns = new Columns(); }
	public class Rows { public int Count; }
	public class Columns { public int Count; public Column this[int Index] { get { return new Column(); } } }
	public class Column { public float PreferredWidth; }

	public class InlineShapes
	{
		public int Count { get { return 0; } }
		public InlineShape this[int Index] { get { return new InlineShape(); } }
	}

	public class InlineShape
	{
		public WdInlineShapeType Type;
		public Shape ConvertToShape() { return new Shape(); }
	}

	public class Shape
	{
		public MsoShapeType Type;
		public TextEffectFormat TextEffect = new TextEffectFormat();
		public InlineShape ConvertToInlineShape() { return new InlineShape(); }
	}

	public class TextEffectFormat { public string Text = ""; }

	public class Shapes
	{
		public int Count { get { return 0; } }
		public ShapeRange Range(ref object Index) { return new ShapeRange(); }
	}

	public class ShapeRange { public TextFrame TextFrame = new TextFrame(); }
	public class TextFrame { public TextRange TextRange = new TextRange(); }
	public class TextRange { public string Text = ""; }
}
