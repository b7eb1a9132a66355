using System;
using System.Threading;
using System.Windows.Forms;
using Evvinia.Controls;

namespace Evvinia.WindowsCE.Controls
{
    /// <summary>
    /// This class provides two wait cursors with and without images that run on separate threads so that they are always updated and never freeze
    /// </summary>
    public static class MNCursor
    {

        private static Overlay screen;
        private static Thread newThread;
        private static bool shown = false;
        private static bool noThread = false;
        private static int loadingType = 0;
        private static int threadDelay;
        private static int threadLoading;
        private static String threadText;

        private static void ThreadEvent()
        {
            switch (loadingType)
            {
                //loading screen with default values (does not disappear)
                case 0:
                    screen = new Overlay();
                    Application.Run(screen);
                    break;
                //loading screen with text
                case 1:
                    screen = new Overlay(threadText);
                    Application.Run(screen);
                    break;
                //loading screen with delay
                case 2:
                    screen = new Overlay(threadDelay);
                    Application.Run(screen);
                    break;
                //loading screen with delay and text
                case 3:
                    screen = new Overlay(threadDelay, threadText);
                    Application.Run(screen);
                    break;
                //loading screen with loading graphic, delay,  and text
                case 4:
                    screen = new Overlay(threadLoading, threadDelay, threadText);
                    Application.Run(screen);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Built in loading cursor with default values
        /// </summary>
        public static void ShowWaitCursor()
        {
            if (!shown)
            {
                loadingType = 0;
                newThread = new Thread(ThreadEvent);
                newThread.Start();
                shown = true;
            }
        }
        /// <summary>
        /// Built in loading cursor with custom text
        /// </summary>
        /// <param name="text">Custom text placed at the bottom of the screen</param>
        public static void ShowWaitCursor(String text)
        {
            if (!shown)
            {
                loadingType = 1;
                threadText = text;
                

                newThread = new Thread(ThreadEvent);
                newThread.Start();
                shown = true;
            }
        }
        /// <summary>
        /// Built in loading cursor with custom delay time
        /// </summary>
        /// <param name="delay">Delay in milliseconds until loading cursor activator</param>
        public static void ShowWaitCursor(int delay)
        {
            if (!shown)
            {
                //to avoid running on separate thread, checks if no delay is desired
                if (delay == 0)
                {
                    screen = new Overlay(delay);
                    screen.Show();
                    screen.TopMost = true;
                    noThread = true;
                    CustomEvents.MyDoEvents();
                }
                else
                {
                    loadingType = 2;
                    threadDelay = delay;
                    
                    
                    newThread = new Thread(ThreadEvent);
                    newThread.Start();
                }
                shown = true;
            }
        }
        /// <summary>
        /// Built in loading cursor with delay and text
        /// </summary>
        /// <param name="delay">Delay in milliseconds until loading cursor activator</param>
        /// <param name="text">Custom text placed at the bottom of the screen</param>
        public static void ShowWaitCursor(int delay, String text)
        {
            if (!shown)
            {
                loadingType = 3;
                threadDelay = delay;
                threadText = text;
                

                newThread = new Thread(ThreadEvent);
                newThread.Start();
                shown = true;
            }
        }
        /// <summary>
        /// Built in loading cursor with delay and text
        /// </summary>
        /// <param name="loading">Selects a built in loading screen (0 or 1)</param>
        /// <param name="delay">Delay in milliseconds until loading cursor activator</param>
        /// <param name="text">Custom text placed at the bottom of the screen</param>
        public static void ShowWaitCursor(int loading, int delay, String text)
        {
            if (!shown)
            {
                loadingType = 4;
                threadLoading = loading;
                threadDelay = delay;
                threadText = text;
                

                newThread = new Thread(ThreadEvent);
                newThread.Start();
                shown = true;
            }
        }

        /// <summary>
        /// Hides the loading cursor by destroying it's form
        /// </summary>
        public static void HideWaitCursor()
        {
            if (shown)
            {
                Overlay current = screen;
                if (current != null)
                {
                    current.Invoke(new EventHandler(current.KillForm));
                    current.Dispose();
                }
                screen = null;
                if (!noThread)
                {
                    newThread.Abort();
                }

                noThread = false;
                GC.Collect();
                shown = false;
            }
        }
    }
}
