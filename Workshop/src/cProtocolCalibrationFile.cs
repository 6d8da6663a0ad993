/*
 * Drives Word through COM to fill a calibration protocol document by find-and-replace. FindReplace
 * needs app and doc to be set before it is called. It replaces in the current selection's range,
 * in top-level text-box shapes and in text boxes one level inside canvases. The close handler
 * clears docWasOpen when Word reports the document closing.
 */
using System;
using Microsoft.Office.Interop.Word;
using Application = Microsoft.Office.Interop.Word.Application;

namespace Workshop
{
    public class cProtocolCalibrationFile
    {
        /// <summary>
        /// Static, so each new instance overwrites the settings seen by all instances.
        /// </summary>
        public static cSettings settings;

        public object fileName;
        bool docWasOpen;
        Application app;
        Document doc = null;
        /// <summary>
        /// Boxed values and Type.Missing are kept as objects so they can be passed to COM
        /// parameters that take object.
        /// </summary>
        readonly object falseValue = false;
        readonly object trueValue = true;
        readonly object missing = Type.Missing;

        private readonly object
            doNotSaveChanges = WdSaveOptions.wdDoNotSaveChanges;

        private readonly object replace = WdReplace.wdReplaceAll;
        private FormCalibration parent;

        public cProtocolCalibrationFile(FormCalibration formCalibration, cSettings Settings)
        {
            parent = formCalibration;
            settings = Settings;
        }


        void FindReplace(string FindString, string ReplaceString)
        {
            // Clears formatting left on the shared Find object, so the search matches text
            // regardless of formatting.
            app.Selection.Find.ClearFormatting();
            app.Selection.Find.Execute(FindText: FindString,
                ReplaceWith: ReplaceString, Replace: replace);
            // Shapes are matched by name, so only shapes whose names contain "Text Box" or
            // "Canvas" are searched.
            foreach (Microsoft.Office.Interop.Word.Shape shape in doc.Shapes)
            {
                if (shape.Name.Contains("Text Box"))
                {
                    shape.TextFrame.TextRange.Find.Execute(FindText: FindString,
                        ReplaceWith: ReplaceString, Replace: replace);
                }

                if (shape.Name.Contains("Canvas"))
                {
                    // Only one level of canvas nesting is searched; text boxes in deeper canvases
                    // are not reached.
                    foreach (Microsoft.Office.Interop.Word.Shape shape2 in shape.CanvasItems)
                        if (shape2.Name.Contains("Text Box"))
                        {
                            shape2.TextFrame.TextRange.Find.Execute(FindText: FindString,
                                ReplaceWith: ReplaceString, Replace: replace);
                        }
                }
            }
        }

        void Application_DocumentBeforeClose
            (Microsoft.Office.Interop.Word.Document doc, ref bool Cancel)
        {
            // Cancel is left unchanged, so Word continues closing the document.
            docWasOpen = false;
        }
    }
}
