using System;
using System.Collections.Generic;

namespace MLRuntime
{
    /// <summary>
    /// Provides runtime utilities and callbacks.
    /// </summary>
    public sealed class MLRuntime
    {
        #region delegates
        /// <summary>
        /// Callback method used to notify the host application when the current language changed.
        /// </summary>
        public delegate void LanguageChangedDelegate();
        #endregion

        #region events
        /// <summary>
        /// Event triggered when the host application need to be rebound to current localization ressources.
        /// </summary>
        private static LanguageChangedDelegate _LanguageChanged;
        public static event LanguageChangedDelegate LanguageChanged
        {
            add
            {
                LanguageChangedDelegate languageChanged = _LanguageChanged;
                LanguageChangedDelegate comparand;
                do
                {
                    comparand = languageChanged;
                    // Delegates are immutable, so Combine builds a new list and never alters the
                    // one other threads may be invoking.
                    LanguageChangedDelegate combined = (LanguageChangedDelegate)Delegate.Combine(comparand, value);
                    // Publishes the new list only if no other thread changed the field since it
                    // was read; otherwise the returned current value becomes the next comparand
                    // and the loop retries.
                    languageChanged = System.Threading.Interlocked.CompareExchange<LanguageChangedDelegate>(ref _LanguageChanged, combined, comparand);
                }
                while (languageChanged != comparand);
            }
            remove
            {
                LanguageChangedDelegate languageChanged = _LanguageChanged;
                LanguageChangedDelegate comparand;
                do
                {
                    comparand = languageChanged;
                    // Removing a handler that was never added returns the same list, so the
                    // exchange succeeds and nothing changes.
                    LanguageChangedDelegate remaining = (LanguageChangedDelegate)Delegate.Remove(comparand, value);
                    languageChanged = System.Threading.Interlocked.CompareExchange<LanguageChangedDelegate>(ref _LanguageChanged, remaining, comparand);
                }
                while (languageChanged != comparand);
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Broadcast an event to trigger the host application to rebind to current localization ressources.
        /// </summary>
        public static void BroadcastLanguageChanged()
        {
            // Copy the field once so a subscriber removed on another thread between the null check
            // and the call cannot leave a null delegate to invoke.
            LanguageChangedDelegate handler = _LanguageChanged;
            if (handler != null)
            {
                // Subscribers run in the order they were added on the calling thread; an exception
                // from one stops the rest.
                handler();
            }
        }
        #endregion

        #region ctors
        /// <summary>
        /// Do not allow default contructor for compatibility reasons in future.
        /// </summary>
        private MLRuntime()
        {
            // Do Nothing
        }
        #endregion
    }
}
