/*
 * Collects camera settings through chainable setters and, when a native builder object is present,
 * reads profile values back from it. Disposal releases that native object, then closes and
 * disposes the ORB handle given at construction, so the builder holds that handle until it is
 * disposed.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;

namespace CompassWrapper
{
    public class CameraBuilder: IDisposable
    {
        private readonly ORBHandle orb_;

        /// <summary>
        /// Native builder state; null means there is nothing to release and both profile getters
        /// return null.
        /// </summary>
        unsafe camera_builder_impl_t* pimpl_;
        CameraType cameraType_;
        string cameraName_;
        string ip_;
        int port_;
        string cameraLogin_;
        string cameraPasswd_;
        string primaryProfile_;
        string secondaryProfile_;
        int prerecording_;
        int activationTO_;
        int requestPeriod_;

        

        /// <summary>
        /// The builder keeps the ORB handle until it is disposed; no native object exists yet.
        /// </summary>
        public CameraBuilder(ORBHandle orb)
        {
            orb_ = orb;
        }

        /// <summary>
        /// pimpl_ is cleared before the native calls, so a repeated call skips freeing the same
        /// pointer; the ORB handle is closed either way.
        /// </summary>
        private unsafe void
        ReleaseNative()
        {
            var pimpl = pimpl_;
            if (pimpl != null)
            {
                pimpl_ = null;
                Module1.rp(pimpl);
                Module1.delete((void*) pimpl);
            }

            orb_.Close();
        }

        /// <summary>
        /// Each setter only stores its argument and returns this, so calls chain, e.g.
        /// builder.WithIP(ip).WithPort(port).
        /// </summary>
        public CameraBuilder WithCameraType(CameraType type)
        {
            cameraType_ = type;
            return this;
        }

        public CameraBuilder WithCameraName(string name)
        {
            cameraName_ = name;
            return this;
        }

        public CameraBuilder WithIP(string ip)
        {
            ip_ = ip;
            return this;
        }

        public CameraBuilder WithPort(int port)
        {
            port_ = port;
            return this;
        }

        public CameraBuilder Authorize(string login, string passwd)
        {
            cameraLogin_ = login;
            cameraPasswd_ = passwd;
            return this;
        }

        public CameraBuilder WithActivationTimeout(int ato)
        {
            activationTO_ = ato;
            return this;
        }

        public CameraBuilder WithStatusRequestPeriod(int srp)
        {
            requestPeriod_ = srp;
            return this;
        }

        /// <summary>
        /// Returns null both when no native object exists and when its primaryProfile_ field is
        /// zero.
        /// </summary>
        unsafe public string PrimaryProfile()
        {
            var pimpl = pimpl_;

            if (pimpl == null) return null;
            var pBse = pimpl->primaryProfile_;
            if (pBse != 0) return Module1.va(Module1.acw((uint) pBse));
            return null;
        }

        public unsafe string SecondaryProfile()
        {
            var pimpl = pimpl_;
            if (pimpl == null) return null;
            var pBse = pimpl->secondaryProfile_;
            if (pBse != 0) return Module1.va(Module1.acw((uint) pBse));
            return null;
        }

        /// <summary>
        /// True only when both login and password are non-empty; login "admin" with an empty
        /// password gives false.
        /// </summary>
        private bool
        AuthRequired()
            =>
                (!string.IsNullOrEmpty(cameraLogin_) &&
                 !string.IsNullOrEmpty(cameraPasswd_));

        [HandleProcessCorruptedStateExceptions]
        protected virtual void
        Dispose(bool disposing)
        {
            // A false argument does nothing; cleanup runs only on explicit disposal.
            if (disposing)
            {
                // The try/finally makes orb_.Dispose run even if ReleaseNative throws.
                try
                {
                    ReleaseNative();
                }
                finally
                {
                    orb_.Dispose();
                }
            }
        }

        public void
        Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
