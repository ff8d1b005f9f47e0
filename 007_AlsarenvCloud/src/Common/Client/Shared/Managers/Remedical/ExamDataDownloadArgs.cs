/*
 * Immutable event data for an exam data download: the exam data, its image quality, a progress
 * value and the patient name, all stored as given without checks.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Remedical
{
    public class ExamDataDownloadArgs : EventArgs
    {
        public ExamData ExamData { get; }

        public ImageQuality ImageQuality { get; }

        public double Progress { get; }

        public string PatientName { get; }

        public ExamDataDownloadArgs(ExamData examData, ImageQuality imageQuality, double progress, string patientName)
        {
            ExamData = examData;
            ImageQuality = imageQuality;
            Progress = progress;
            PatientName = patientName;
        }
    }
}
