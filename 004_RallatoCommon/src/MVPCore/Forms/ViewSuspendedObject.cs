/*
 * Disposable token returned by a view's Suspend. Disposing it calls the view's Resume, so a using
 * block restores layout when it ends.
 */
using System;

namespace Rallato.Common.MVPCore.Forms
{
    public class ViewSuspendedObject : IDisposable
    {
        #region Constructors

        public ViewSuspendedObject(IView view)
        {
            _view = view;
        }

        #endregion Constructors

        #region IDisposable Support

        public void Dispose()
        {
            this.Dispose(true);
        }

        #endregion

        #region IDisposable Support

        public void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls resume only once; Dispose(false) only marks
            // the object as disposed.
            if(!_isDisposed)
            {
                if(disposing)
                {
                    this.Resume();
                }

                _isDisposed = true;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Not guarded by the disposed flag, so each direct call resumes the view again.
        /// </summary>
        public void Resume()
        {
            _view.Resume();
        }

        #endregion Public Methods

        #region Variables

        private bool _isDisposed;

        private readonly IView _view;

        #endregion Variables
    }
}
