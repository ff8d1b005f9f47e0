/*
 * Carries one account's profile, account settings and signature data as a bindable model.
 * Signature state comes from three sources: DoctorSignature feeds the background and submodule
 * image properties, MySignature feeds the rich-signature check and paths, and SignatureDetails is
 * searched by this account's Id. LoadSignature is the only writer of SignatureImagePath, so Load
 * has to run after MySignature is assigned for that path to hold a value. The MemoryStream
 * property is released in two places, SetWaitRefresh and Dispose, and Dispose does its cleanup at
 * most once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// Disposal releases only MemoryStream; no other member needs cleanup.
    /// </summary>
    public class AccountDetail : BindableBase, IDisposable, IModule
    {
        /// <summary>
        /// Raw signature image bytes; they are assigned only through the SignatureImage setter.
        /// </summary>
        private byte[] signatureImage;
        private DoctorSignature doctorSignature;
        /// <summary>
        /// Keeps its previous value when LoadSignature receives an empty token, so a path from an
        /// earlier Load survives a later Load that has no token.
        /// </summary>
        private string signatureImagePath;
        /// <summary>
        /// Set to true by SetWaitRefresh at the same time the cached MemoryStream is dropped.
        /// </summary>
        private bool isAvatarRefresh;
        /// <summary>
        /// Guards Dispose(bool) so that a second Dispose call does nothing; IsDisposed exposes it
        /// read-only.
        /// </summary>
        private bool isDisposed = false;
        /// <summary>
        /// 置为等待刷新状态
        /// </summary>
        public void SetWaitRefresh()
        {
            // Locks on the instance so that the dispose, null and flag steps of concurrent
            // SetWaitRefresh calls do not interleave.
            lock (this)
            {
                // The null-conditional makes the call safe when no stream is held; in that case
                // only the flag changes.
                MemoryStream?.Dispose();
                // Clearing the reference means a later Dispose will not dispose this same stream a
                // second time.
                MemoryStream = null;
                isAvatarRefresh = true;
            }
        }

        /// <summary>
        /// True only when SignatureDetails is non-null and non-empty and has an entry whose Id
        /// equals this account's Id with IsRichSignature true. A null list compares false against
        /// 0, and a missing entry yields null, which is not == true. When several entries share the
        /// Id, Find uses the first one.
        /// </summary>
        public bool HasRichSignature => SignatureDetails?.Count > 0 && SignatureDetails.Find(p => p.Id == Id)?.IsRichSignature == true;

        public bool HasSignatureImage => DoctorSignature != null;

        /// <summary>
        /// Stays null until Load finds a non-empty 0140 token in MySignature.
        /// </summary>
        public string SignatureImagePath => signatureImagePath;

        public byte[] SignatureImage
        {
            get => signatureImage;
            // The setter goes through BindableBase.SetProperty, unlike the plain auto-properties
            // in this class.
            set { SetProperty(ref signatureImage, value); }
        }

        /// <summary>
        /// HasSignatureImage and the four background and submodule properties read this value on
        /// every get, so replacing it changes all of them at once.
        /// </summary>
        public DoctorSignature DoctorSignature
        {
            get => doctorSignature;
            set { SetProperty(ref doctorSignature, value); }
        }

        /// <summary>
        /// 有签名背景
        /// </summary>
        public bool HasSignatureBackgroundImage => DoctorSignature?.BackgroundImage != null;

        /// <summary>
        /// 签名背景图路径
        /// </summary>
        public string SignatureBackgroundImagePath => DoctorSignature?.BackgroundImagePath;

        /// <summary>
        /// 有签名子模块图路径
        /// </summary>
        public bool HasSignatureSubmoduleImage => DoctorSignature?.SubmoduleImage != null;

        /// <summary>
        /// 签名子模块路径
        /// </summary>
        public string SignatureSubmoduleImagePath => DoctorSignature?.SubmoduleImagePath;

        /// <summary>
        /// 是否支持新印章，取决于账号中是否有印章的路径
        /// </summary>
        public bool HasRichSignatureImage
        {
            // Tests the 0140 token, while RichSignaturePath builds its path from the 0168 token.
            // MySignature.Content must be non-null whenever MySignature is set.
            get
            {
                //为兼容旧版：没有Id的印章为旧印章
                if (MySignature == null || string.IsNullOrEmpty(MySignature.Content.Id))
                    return false;
                //通过印章path字段即可判断是否有新印章，150大尺寸为原始印章，无需判断
                return !string.IsNullOrEmpty(MySignature.Content.Circle0140ImageToken);
            }
        }

        /// <summary>
        /// 印章的路径
        /// </summary>
        public string RichSignaturePath
        {
            // Returns null under the same old-signature condition that HasRichSignatureImage uses.
            get
            {
                if (MySignature == null || string.IsNullOrEmpty(MySignature.Content.Id))
                    return null;
                // Builds the path the same way LoadSignature does: SignaturesFolder joined with
                // the token after StoragePrefix.SeparateRemarkWithSlash. The path is recomputed on
                // each read and is not checked for existence on disk.
                return Path.Combine(GlobalConstant.SignaturesFolder, StoragePrefix.SeparateRemarkWithSlash(MySignature.Content.Circle0168ImageToken));
            }
        }

        /// <summary>
        /// The public setter lets callers place a stream here, and this object then disposes
        /// whatever stream is current in SetWaitRefresh or Dispose(true). Assigning a new stream
        /// over an existing one does not dispose the old one.
        /// </summary>
        public MemoryStream MemoryStream { get; set; }


        /// <summary>
        /// Maps an image token to a path under GlobalConstant.SignaturesFolder and stores it in
        /// signatureImagePath; no file is read or opened.
        /// </summary>
        private void LoadSignature(string imageToken)
        {
            string tempLocalFilePath = null;
            // A null or empty token returns early and leaves signatureImagePath as it was, without
            // clearing it.
            if (string.IsNullOrEmpty(imageToken))
            {
                return;
            }
            else
            {
                // 获取存储位置链接
                tempLocalFilePath = Path.Combine(GlobalConstant.SignaturesFolder, StoragePrefix.SeparateRemarkWithSlash(imageToken));
                // Only a non-empty combined path replaces the stored one.
                if (!string.IsNullOrEmpty(tempLocalFilePath))
                {
                    signatureImagePath = tempLocalFilePath;
                }
            }
        }

        #region 个人信息
        /// <summary>
        /// 姓名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 性别 1男 2女
        /// </summary>
        public GenderType? Gender { get; set; }
        /// <summary>
        /// 地区ID
        /// </summary>
        public string DistrictId { get; set; }
        /// <summary>
        /// 地区名称
        /// </summary>
        public string DistrictName { get; set; }
        /// <summary>
        /// 医院ID
        /// </summary>
        public string OrganizationId { get; set; }
        /// <summary>
        /// 科室ID
        /// </summary>
        public string DepartmentId { get; set; }
        /// <summary>
        /// 头像ImageToken
        /// </summary>
        public string AvatarImageToken { get; set; }
        /// <summary>
        /// 头像Small尺寸ImageToken
        /// </summary>
        public string AvatarSmallImageToken { get; set; }
        /// <summary>
        /// 简介
        /// </summary>
        public string Signature { get; set; }
        /// <summary>
        /// 医院名称
        /// </summary>
        public string OrganizationName { get; set; }
        /// <summary>
        /// 部门名称
        /// </summary>
        public string DepartmentName { get; set; }
        /// <summary>
        /// 用户简介
        /// </summary>
        public string IntroductionContent { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Notes { get; set; }
        /// <summary>
        /// 头像ImageToken
        /// </summary>
        public string AvatarToken { get; set; }

        /// <summary>
        /// 头像ImageToken
        /// </summary>
        public string SmallAvatarToken { get; set; }

        public string SmallSiganture { get; set; }

        /// <summary>
        /// 是否可以完成会诊
        /// </summary>
        public bool IsComplete { get; set; }


        #endregion

        #region 账号信息
        /// <summary>
        /// 账号Id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 电话
        /// </summary>
        public string PhoneNumber { get; set; }
        /// <summary>
        /// 电子邮件
        /// </summary>
        public string Email { get; set; }
        public string ManagerId { get; set; }
        /// <summary>
        /// The reminder and guide flags are nullable, so an unknown value (null) stays distinct
        /// from false.
        /// </summary>
        public bool? IsConfigurationReminderShown { get; set; }
        public bool? IsPasswordReminderShown { get; set; }
        public bool? IsServerUrlReminderShown { get; set; }
        public bool? IsOverseasUser { get; set; }
        /// <summary>
        /// Starts as true on a new instance, while the other nullable flags start as null.
        /// </summary>
        public bool? IsShowReportGuide { get; set; } = true;
        public string LocaleId { get; set; }
        /// <summary>
        /// A TimeSpan offset, which is zero until it is assigned.
        /// </summary>
        public TimeSpan TimeZone { get; set; }
        #endregion


        /// <summary>
        /// 医生签名
        /// </summary>
        public MySignature MySignature { get; set; }

        /// <summary>
        /// 医生复杂签名
        /// </summary>
        public List<SignatureResult> SignatureDetails { get; set; }

        /// <summary>
        /// 账户更新时间
        /// </summary>
        public DateTime? UpdateTime { get; set; }

        public OrganizationType? OrganizationType { get; set; }
        /// <summary>
        /// Builds a new Phone from PhoneNumber on every read, so it always reflects the current
        /// number and is never cached.
        /// </summary>
        public Phone Phone => new Phone(PhoneNumber);

        /// <summary>
        /// Uses only the 0140 token. When MySignature is null the token is null, and LoadSignature
        /// then leaves the path untouched.
        /// </summary>
        public void Load()
        {
            LoadSignature(MySignature?.Content.Circle0140ImageToken);
        }

        #region IDisposable Support


        /// <summary>
        /// 是否已销毁
        /// </summary>
        public bool IsDisposed => isDisposed;

        /// <summary>
        /// With disposing true it releases MemoryStream; with false it only marks the object
        /// disposed. After either call, later calls return at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                if (disposing)
                {
                    MemoryStream?.Dispose();
                    MemoryStream = null;
                }

                // Set outside the disposing branch so that a Dispose(false) call also blocks any
                // later cleanup.
                isDisposed = true;
            }
        }

        public void Dispose()
        {
            // Passes true, so the stream is released on the first call only.
            Dispose(true);
        }

        #endregion
    }
}
