using Selenium;
using SeleniumToolkit.Core;
using System;

namespace SeleniumToolkit
{
    public class Browser : IDisposable
    {
        /// <summary>
        /// Each thread keeps its own value, so Current only sees a Browser created on the calling
        /// thread. The last session owner constructed on that thread replaces any earlier one.
        /// </summary>
        [ThreadStatic] private static Browser _instance;
        private bool _disposed;
        private ISessionInfo _sessionInfo;
        private ISelenium _selenium;

        /// <summary>
        /// Selenium instance of the Browser.
        /// Returns null when no session owner Browser has been created on the current thread.
        /// </summary>
        public static ISelenium Current
        {
            get
            {
                return _instance == null ? null : _instance.Selenium;
            }
        }

        public static Browser BrowserInfo
        {
            get
            {
                return _instance;
            }
        }

        public Browser(ISessionInfo sessionInfo)
        {
            _sessionInfo = sessionInfo;
            // A Browser that is not the session owner never starts a session, so _selenium stays
            // null and the Selenium getter throws.
            if (SessionOwner)
            {
                _selenium = SeleniumFactory.Create(_sessionInfo.DefaultBrowser, _sessionInfo.BaseUrl);
                _selenium.Start();
                _selenium.SetTimeout(_sessionInfo.Timeout);
                // This is assigned only after Start and SetTimeout succeed, so if either throws,
                // Current keeps its previous value.
                _instance = this;
            }
        }
        
        /// <summary>
        /// Gets a reference to a Selenium instance belonging to the session owner.
        /// Throws an exception if a Selenium instance is disposed or is defined 
        /// by non session owners.
        /// </summary>
        protected ISelenium Selenium
        {
            get
            {
                // The disposed check comes first, so a disposed non-owner gets
                // NotSupportedException, not InvalidOperationException.
                if (_disposed) throw new NotSupportedException("You cannot access selenium instance after it has been disposed.");
                if (!SessionOwner) throw new InvalidOperationException("You are attempting to use a selenium instance that was not defined as the session owner.");
                return _selenium;
            }
        }

        /// <summary>
        /// Checks if a Browser instance session owner.
        /// </summary>
        public bool SessionOwner
        {
            get
            {
                return _sessionInfo.SessionOwner;
            }
        }

        public string BrowserString
        {
            get
            {
                return _sessionInfo.DefaultBrowser; 
            }
        }

        public string BaseUrl
        {
            get
            {
                return _sessionInfo.BaseUrl;
            }
        }

        public string Timeout
        {
            get
            {
                return _sessionInfo.Timeout;
            }
        }

        /// <summary>
        /// Finalizer implementation.
        /// Calls Dispose(false).
        /// </summary>
        ~Browser()
        {
            Dispose(false);            
        }

        /// <summary>
        /// Public IDisposable implementation.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Called as a result of Dispose() or Finalization. 
        /// When called from Dispose(), finalization is suppressed.
        /// A session owner stops its own Selenium instance and clears the shared reference if it
        /// still holds this Browser.
        /// </summary>
        /// <param name="disposing"></param>
        protected void Dispose(bool disposing)
        {
            // Repeated Dispose calls do nothing after the first.
            if (!_disposed)
            {
                if (disposing)
                {
                    //call suppress finalize to make sure finalize is not called a second time
                    GC.SuppressFinalize(this);
                }
                if (SessionOwner)
                {
                    try
                    {
                        // Stop goes through this object's _selenium, so another owner's session
                        // is left running, and the finalizer stops this one too.
                        if (_selenium != null) _selenium.Stop();
                    }
                    catch
                    {
                        // A failure is not rethrown on the finalizer's thread, where it would end
                        // the process.
                        if (disposing) throw;
                    }
                    finally
                    {
                        //we have to make sure that these get cleaned up no matter what happens.
                        if (_instance == this) _instance = null;
                        _selenium = null;
                        _disposed = true;
                    }
                }
                // Non-owners only get marked disposed, since they own no session.
                _disposed = true;
            }//_disposed == false
        }//Dispose
    }//Browser
}//namespace
