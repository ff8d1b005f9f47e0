/*
 * Streams preview frames from an Android Camera2 device into an image-reader helper and re-raises
 * that helper's frame events as CaptureImageChanged. Init(view, width, height) wires the state and
 * session callbacks, starts a background handler thread, creates the reader and then picks a
 * camera and opens it. When the device is opened, the state callback hands it back, and a preview
 * capture session is built on the reader's surface. Once the session is configured, a repeating
 * request starts. A one-permit semaphore pairs each open request with its callback so that closing
 * cannot overlap an open in progress. SwitchCamera and Dispose close the device and then reopen it
 * or tear everything down.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Hardware.Camera2;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Views;
using Java.Lang;
using Java.Util.Concurrent;
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Push.Configuration;

namespace vCloud.Android.Utilities
{
    public class CameraHelper : ICameraHelper
    {
        #region Fields

        /// <summary>
        /// Used both to fetch the camera system service and to check the camera permission before
        /// opening.
        /// </summary>
        private readonly Context _mContext;

        private CameraManager _cameraManager;

        /// <summary>
        /// Set by SetupCamera to the first camera that is not back-facing, and toggled between "0"
        /// and "1" by SwitchCamera; OpenCamera passes whatever it holds.
        /// </summary>
        private string _mCameraId;

        private CameraDevice _mCameraDevice;

        private CameraStateCallBack _cameraStateCallBack;

        private CameraCaptureSessionCallback _cameraCaptureSessionCallback;

        private Handler _mBackgroundHandler;

        private HandlerThread _mBackgroundThread;

        private CaptureRequest.Builder _mCaptureRequestBuilder;

        private CaptureRequest _mCaptureRequest;

        private CameraCaptureSession _mCameraCaptureSession;

        private CameraReaderHelper _cameraReader;

        /// <summary>
        /// One permit. OpenCamera takes it before asking for the device, and OnCameraDeviceChanged
        /// gives it back when the open succeeds or the device is lost. CloseCamera takes and
        /// returns it, so a close waits until an open in flight has reported.
        /// </summary>
        private readonly Semaphore _mCameraOpenCloseLock = new Semaphore(1);

        /// <summary>
        /// Fixed at 480 wide by 640 high; PreviewWidth and PreviewHeight report this size, not the
        /// size passed to Init.
        /// </summary>
        private global::Android.Util.Size _mPreviewSize = new global::Android.Util.Size(480,640);

        #endregion

        #region Events
        public event EventHandler<CameraDatas> ImageCaptured;
        public event EventHandler<VideoFrameData> CaptureImageChanged;
        #endregion

        public int PreviewWidth => _mPreviewSize.Width;
        public int PreviewHeight => _mPreviewSize.Height;

        public CameraHelper(Context context) {
            _mContext = context;
        }

        /// <summary>
        /// Unhooks this object from the three helpers it subscribed to in Init; each check guards
        /// the case where Init never ran.
        /// </summary>
        ~CameraHelper() {
            if (_cameraReader != null) {
                _cameraReader.CaptureImageChanged -= OnCaptureImageChanged;
            }
            if (_cameraStateCallBack != null) {
                _cameraStateCallBack.CameraDeviceChanged -= OnCameraDeviceChanged;
            }
            if (_cameraCaptureSessionCallback != null) {
                _cameraCaptureSessionCallback.SessionConfigured -= OnConfigured;
            }
        }

        /// <summary>
        /// The background thread must be started before the reader is built, because the reader is
        /// constructed with _mBackgroundHandler and would otherwise receive null.
        /// </summary>
        private void Init() {
            _cameraManager = (CameraManager)_mContext.GetSystemService(Context.CameraService);
            _cameraStateCallBack = new CameraStateCallBack();
            _cameraStateCallBack.CameraDeviceChanged += OnCameraDeviceChanged;

            _cameraCaptureSessionCallback = new CameraCaptureSessionCallback();
            _cameraCaptureSessionCallback.SessionConfigured += OnConfigured;
            
            StartBackgroundThread();

            _cameraReader = new CameraReaderHelper(_mBackgroundHandler);
            _cameraReader.CaptureImageChanged += OnCaptureImageChanged;

        }

        private void OnCaptureImageChanged(object sender, VideoFrameData e) {
            CaptureImageChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Runs once the session built in StartPreview is ready. It finishes the request prepared
        /// there and repeats it with no capture listener, so frames keep flowing into the reader's
        /// surface until the session is closed.
        /// </summary>
        private void OnConfigured(object sender, CameraCaptureSession session) {
            try
            {
                _mCaptureRequest = _mCaptureRequestBuilder.Build();
                _mCameraCaptureSession = session;
                _mCameraCaptureSession.SetRepeatingRequest(_mCaptureRequest, null, _mBackgroundHandler);
            }
            catch (System.Exception e) {
                Logger.WriteLineError($"OnConfigured error:{e}");
            }
        }

        /// <summary>
        /// All camera, session and repeating-request callbacks are dispatched on this thread's
        /// looper rather than the caller's thread.
        /// </summary>
        private void StartBackgroundThread() {
            _mBackgroundThread = new HandlerThread("CameraBackground");
            _mBackgroundThread.Start();
            _mBackgroundHandler = new Handler(_mBackgroundThread.Looper);
        }

        /// <summary>
        /// QuitSafely lets already-queued messages finish, and Join waits for the thread to end;
        /// the fields are cleared only if the wait is not interrupted.
        /// </summary>
        private void StopBackgroundThread() {
            _mBackgroundThread.QuitSafely();
            try {
                _mBackgroundThread.Join();
                _mBackgroundThread = null;
                _mBackgroundHandler = null;
            }
            catch (InterruptedException e) {
                Logger.WriteLineError($"Stop Background thread error:{e}");
            }
        }

        /// <summary>
        /// The permit is returned for every report, including null, because each open request
        /// produces exactly one of these callbacks. A null device means it was disconnected or
        /// failed, so preview is not restarted.
        /// </summary>
        private void OnCameraDeviceChanged(object sender, CameraDevice cameraDevice) {
            _mCameraOpenCloseLock.Release();

            _mCameraDevice = cameraDevice;
            if (cameraDevice != null) {
                StartPreview();
            }
        }

        /// <summary>
        /// The reader's surface must be both the request's target and the session's only output,
        /// since a capture session only accepts targets it was created with. Failures are logged,
        /// and no preview starts.
        /// </summary>
        private void StartPreview() {
            try {
                _mCaptureRequestBuilder = _mCameraDevice.CreateCaptureRequest(CameraTemplate.Preview);
                var surface = _cameraReader.GetInputSurface();
                _mCaptureRequestBuilder.AddTarget(surface);

                var list = new List<Surface> {surface};
                _mCameraDevice.CreateCaptureSession(list, _cameraCaptureSessionCallback, _mBackgroundHandler);
            }
            catch (System.Exception e) {
                Logger.WriteLineError($"StartPreview error:{e}");
            }
        }

        /// <summary>
        /// Without the camera permission this returns quietly and nothing is opened. A lock timeout
        /// after 2500 ms throws a RuntimeException, which is not caught here and reaches the
        /// caller.
        /// </summary>
        private void OpenCamera() {
            try {
                if (ContextCompat.CheckSelfPermission(_mContext, global::Android.Manifest.Permission.Camera) != global::Android.Content.PM.Permission.Granted) {
                    return;
                }

                if (!_mCameraOpenCloseLock.TryAcquire(2500, TimeUnit.Milliseconds)) {
                    throw new RuntimeException("Time out waiting to lock camera opening.");
                }

                try {
                    _cameraManager.OpenCamera(_mCameraId, _cameraStateCallBack, _mBackgroundHandler);
                }
                catch {
                    // If the open call itself throws, no state callback will arrive to return the
                    // permit, so it is returned here.
                    _mCameraOpenCloseLock.Release();
                    throw;
                }
            }
            catch (CameraAccessException e) {
                Logger.WriteLineError($"Open Camera Error:{e}");
            }
        }

        /// <summary>
        /// Acquiring first blocks until any pending open has reported. The session is closed before
        /// the device that owns it.
        /// </summary>
        private void CloseCamera() {
            try
            {
                _mCameraOpenCloseLock.Acquire();
                if (_mCameraCaptureSession != null) {
                    _mCameraCaptureSession.Close();
                    _mCameraCaptureSession = null;
                }

                if (_mCameraDevice != null) {
                    _mCameraDevice.Close();
                    _mCameraDevice = null;
                }
            }
            catch (System.Exception e) {
                Logger.WriteLineError($"Close Camera Error:{e}");
            }
            finally
            {
                _mCameraOpenCloseLock.Release();
            }
        }

        /// <summary>
        /// Keeps sizes strictly larger than the request on both sides, comparing width against
        /// height when the request is portrait, and returns the smallest by area. Example: width
        /// 480, height 640 takes the portrait branch and needs Width &gt; 640 and Height &gt; 480.
        /// From 640x480, 1280x720 and 1920x1080, it keeps the last two and returns 1280x720. If
        /// nothing qualifies, the first listed size is returned.
        /// </summary>
        private global::Android.Util.Size GetOptimalSize(global::Android.Util.Size[] sizeMap, int width, int height)
        {
            var sizeList = new List<global::Android.Util.Size>();
            foreach (var option in sizeMap) {
                if (width > height) {
                    if (option.Width > width && option.Height > height) {
                        sizeList.Add(option);
                    }
                }
                else
                {
                    if (option.Width > height && option.Height > width)
                    {
                        sizeList.Add(option);
                    }
                }
            }

            if (sizeList.Count > 0)
            {
                return (global::Android.Util.Size)Java.Util.Collections.Min(sizeList, new CompareSizesByArea());
            }

            return sizeMap[0];
        }

        /// <summary>
        /// Skips cameras whose lens-facing value is back; the first remaining camera is chosen,
        /// including one with no lens-facing value. The reader is initialised with the requested
        /// size before the ID is stored and the camera is opened.
        /// </summary>
        private void SetupCamera(int width, int height) {
            try
            {
                foreach (var cameraId in _cameraManager.GetCameraIdList()) {
                    var cameraCharacteristics = _cameraManager.GetCameraCharacteristics(cameraId);

                    Java.Lang.Object obj = cameraCharacteristics.Get(CameraCharacteristics.LensFacing);

                    if (obj != null && obj == Integer.ValueOf((int)LensFacing.Back)) {
                        continue;
                    }

                    _cameraReader.InitImageReader(width, height, true);
                    _mCameraId = cameraId;
                    break;
                }
                OpenCamera();
            }
            catch (System.Exception e) {
                Logger.WriteLineError($"SetupCamera error:{e}");
            }
        }


        /// <summary>
        /// The view argument is not used; width and height only reach the reader through
        /// SetupCamera. This must run before SwitchCamera or Dispose, which rely on the thread,
        /// reader and manager it creates.
        /// </summary>
        public void Init(object view, int width, int height) {
            Init();
            SetupCamera(width,height);
        }

        public void SwitchCamera() {
            // "0" becomes "1", and any other value, including null, becomes "0". The order close,
            // then reader switch, then open lets the reader change while no session feeds it.
            _mCameraId = "0".Equals(_mCameraId) ? "1" : "0";
            CloseCamera();
            _cameraReader.SwitchCamera();
            OpenCamera();
        }

        public void Dispose() {
            CloseCamera();
            StopBackgroundThread();
            _cameraReader?.Dispose();
        }
    }

    /// <summary>
    /// Orders sizes by pixel area. The long cast keeps large products from overflowing int, and
    /// Signum reduces the difference to -1, 0 or 1; for example, 1280x720 against 1920x1080 gives
    /// -1.
    /// </summary>
    public class CompareSizesByArea : Java.Lang.Object, Java.Util.IComparator
    {
        public int Compare(Java.Lang.Object lhs, Java.Lang.Object rhs)
        {
            var left = (global::Android.Util.Size)lhs;
            var right = (global::Android.Util.Size)rhs;
            return Long.Signum((long)left.Width * left.Height - (long)right.Width * right.Height);
        }
    }

    /// <summary>
    /// Every path raises CameraDeviceChanged exactly once, which CameraHelper relies on to return
    /// the semaphore. Disconnect and error close the device themselves and report null.
    /// </summary>
    public class CameraStateCallBack : CameraDevice.StateCallback
    {
        public override void OnDisconnected(CameraDevice camera) {
            camera.Close();
            CameraDeviceChanged?.Invoke(this, null);
        }

        public override void OnError(CameraDevice camera, [GeneratedEnum] CameraError error)
        {
            camera.Close();
            CameraDeviceChanged?.Invoke(this, null);
        }

        public override void OnOpened(CameraDevice camera) {
            CameraDeviceChanged?.Invoke(this, camera);
        }

        public event EventHandler<CameraDevice> CameraDeviceChanged;
    }

    /// <summary>
    /// Only success is forwarded. A failed configuration raises nothing, so no repeating request
    /// starts and no frames arrive.
    /// </summary>
    public class CameraCaptureSessionCallback : CameraCaptureSession.StateCallback
    {
        public event EventHandler<CameraCaptureSession> SessionConfigured;
        public override void OnConfigureFailed(CameraCaptureSession session) {

        }

        public override void OnConfigured(CameraCaptureSession session)
        {
            SessionConfigured?.Invoke(this, session);
        }
    }

    /// <summary>
    /// Raises CaptureCallBack with null event data after each completed capture, once the base
    /// handling has run.
    /// </summary>
    public class CameraCaptureCallBack : CameraCaptureSession.CaptureCallback {
        public event EventHandler CaptureCallBack;

        public override void OnCaptureCompleted(CameraCaptureSession session, CaptureRequest request, TotalCaptureResult result){
            base.OnCaptureCompleted(session, request, result);
            CaptureCallBack?.Invoke(this,null);
        }
    }
}
