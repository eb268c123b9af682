using System;
using System.Windows.Forms;
using System.Drawing;

namespace galmeRo.mSecure.Utilities
{
    public static class MScreen
    {
        /// <summary>
        /// Verify if forms will fit on screen, even if multiple-monitors
        /// </summary>
        public static bool IsFormFitScreen(Point location, Size size)
        {
            // Exit method if size is not valid
            if (size.IsEmpty)
            {
                return false;
            }

            // Check each monitor
            foreach (Screen screen in Screen.AllScreens)
            {
                // Rebuilt for each screen because Intersect overwrites the rectangle in place.
                var formBounds = new Rectangle(location.X, location.Y, size.Width, size.Height);
                DebugLogging.LogMessage(String.Format("Checking a screen's working area {0}, formRectangle {1}", screen.WorkingArea, formBounds));

                // Remove screen outside from form rectangle
                formBounds.Intersect(screen.WorkingArea);
                DebugLogging.LogMessage(String.Format("formIntersection {0}", formBounds));

                // Return boolean that works, or continue to other screens
                if (!formBounds.IsEmpty)
                {
                    // The form fits only when the working area holds all of it, not just the
                    // intersection.
                    if (screen.WorkingArea.Contains(new Rectangle(location, size)))
                        return true;
                }
            }

            return false;
        }

        public static bool IsOnScreen(Form form)
        {
            foreach (Screen screen in Screen.AllScreens)
            {
                // Same rule as IsFormFitScreen, applied to the form's current bounds.
                var formRectangle = new Rectangle(form.Left, form.Top, form.Width, form.Height);
                formRectangle.Intersect(screen.WorkingArea);

                // If the screen contains the form, we're done
                if (!formRectangle.IsEmpty && screen.WorkingArea.Contains(form.Bounds))
                    return true;
            }

            return false;
        }
    }
}
