// Stand-in for Microsoft.Ink (Tablet PC handwriting). No recognizer exists here: the collector
// collects no strokes, and Recognize always answers ProcessFailed with no result.
using System;
using System.Collections;

namespace Microsoft.Ink
{
    public class InkCollector
    {
        private readonly Ink ink = new Ink();
        private readonly DrawingAttributes defaultDrawingAttributes = new DrawingAttributes();

        /// <summary>The window the pen would write on; nothing is collected from it.</summary>
        public IntPtr Handle { get; set; }

        public bool Enabled { get; set; }

        /// <summary>Always false: no stroke is ever being collected.</summary>
        public bool CollectingInk
        {
            get { return false; }
        }

        public DrawingAttributes DefaultDrawingAttributes
        {
            get { return defaultDrawingAttributes; }
        }

        public Ink Ink
        {
            get { return ink; }
        }
    }

    public class DrawingAttributes
    {
        public System.Drawing.Color Color { get; set; }

        public float Width { get; set; }
    }

    public class Ink
    {
        private readonly Strokes strokes = new Strokes();

        public Strokes Strokes
        {
            get { return strokes; }
        }

        /// <summary>Nothing to delete: no strokes are ever collected.</summary>
        public void DeleteStrokes()
        {
        }
    }

    /// <summary>An ink's strokes; always empty here.</summary>
    public class Strokes
    {
        internal Strokes()
        {
        }
    }

    /// <summary>The installed recognizers: none.</summary>
    public class Recognizers
    {
    }

    public class RecognizerContext
    {
        public Strokes Strokes { get; set; }

        /// <summary>No recognizer is installed, so recognition always fails and gives no result.</summary>
        public RecognitionResult Recognize(out RecognitionStatus recognitionStatus)
        {
            recognitionStatus = RecognitionStatus.ProcessFailed;
            return null;
        }
    }

    public enum RecognitionStatus
    {
        NoError,
        ProcessFailed
    }

    /// <summary>Never made here, since nothing is recognized.</summary>
    public class RecognitionResult
    {
        internal RecognitionResult()
        {
        }

        public RecognitionAlternates GetAlternatesFromSelection()
        {
            return new RecognitionAlternates();
        }
    }

    public class RecognitionAlternates : IEnumerable
    {
        internal RecognitionAlternates()
        {
        }

        /// <summary>No alternates: there is no recognizer to give any.</summary>
        public IEnumerator GetEnumerator()
        {
            return new RecognitionAlternate[0].GetEnumerator();
        }
    }

    /// <summary>One candidate text; the program reads it through ToString().</summary>
    public class RecognitionAlternate
    {
        internal RecognitionAlternate()
        {
        }
    }
}
