/*
 * Turns AI lesion-detection results for one breast ultrasound image into two localized report
 * strings: a full per-lesion description and a short summary, each prefixed with the image index.
 * GetLesionDescription is the only entry point. It first stores the pixel size and image location
 * in static fields, then flattens the detected objects and, for each one, dispatches on its label
 * to a per-category builder that reads the object's typed descriptions and its lesion size.
 * StringFormat wraps both results to a row width and indents continuation lines. Because every
 * helper reads the static fields set at the start of GetLesionDescription, calls that overlap in
 * time share one set of values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.AIDiagnosis;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Report
{
	public static class AIReportDescriptionBuilder
	{
		#region field
		/// <summary>
		/// Centimetres per pixel, since ConvertPxTocm multiplies a pixel count by this value and
		/// labels the result in cm; it is overwritten at the start of each GetLesionDescription
		/// call.
		/// </summary>
		private static double _imagePixelLength;
		/// <summary>
		/// Location of the image being described, set by each GetLesionDescription call. It is null
		/// when the passed location is not a BreastImageLocationInfo, and then every Position and
		/// Quadrant lookup below passes null to TranslateHelper.Translate.
		/// </summary>
		private static BreastImageLocationInfo _breastImageLocationInfo;
		#endregion

		#region public method

		/// <summary>
		/// The pixelLength and imageLocation arguments are stored in the static fields before any
		/// helper runs, so the helpers read the values for this call. The full text is passed to
		/// the result first and the summary second, and both start with prefixDescription.
		/// </summary>
		public static AIReportDescriptionInfo GetLesionDescription(AIDiagResultInfo aiDiagResultInfo, int index, double pixelLength, ImageLocationInfo imageLocation)
		{
			_breastImageLocationInfo = imageLocation as BreastImageLocationInfo;
			_imagePixelLength = pixelLength;

			List<string> shortDescriptionList = new List<string>();
			List<string> descriptionList = new List<string>();
			// Index prefix taken from the "ImageIndex" format. It is the only content when
			// AIDiagResult is null, apart from the wrapped empty summary.
			string prefixDescription = $"{string.Format(TranslateHelper.Translate("ImageIndex"), index)}";

			bool haveFurtherCheck = false;

			// Continuation-line indent for StringFormat. It switches to 10 once any object gets a
			// numbered sign and is never reset, so later objects and the final summary also use
			// 10.
			int emptyCount = 4;
			if (aiDiagResultInfo.AIDiagResult != null)
			{
				// All organs' detected objects are merged into one list, so sign numbers run
				// across organs rather than restarting per organ.
				List<DetectedObjectInfo> detectedObjects = aiDiagResultInfo.AIDiagResult.OrganDiagResults.SelectMany(r => r.DetectedObjects).ToList();
				int sign = 1;
				// Only objects with at least one description count towards this figure. Sign
				// prefixes appear only when two or more such objects exist and the list holds more
				// than one object.
				int signAllowedCount = detectedObjects.Count(a => a.Descriptions != null && a.Descriptions.Count() > 0);
				foreach (var detectedObject in detectedObjects)
				{
					string prefixSign = " ";
					if (signAllowedCount > 1 && detectedObjects.Count > 1)
					{
						// Labels ordered after BIRADS1 in the enum get a numbered sign. Because
						// sign still increases for unnumbered objects, the numbers count every
						// object. For example, BIRADS1 followed by BIRADS3, both with
						// descriptions, gives the second the sign numbered 2.
						if (detectedObject.Label > AILabelEnum.BIRADS1)
						{
							prefixSign = $" {string.Format(TranslateHelper.Translate("ImageSign"), sign)} ";
							emptyCount = 10;
						}
					}

					// Any label at or after BIRADS4A in enum order appends the "FurtherCheck" text
					// once to the summary, however many such objects exist.
					if (detectedObject.Label >= AILabelEnum.BIRADS4A)
					{
						haveFurtherCheck = true;
					}

					// Each description is wrapped at width 80 using the indent in force at this
					// point. An earlier numbered object therefore changes the indent for this one.
					string description = StringFormat(prefixSign + GetDescription(detectedObject), 80, emptyCount);
					if (sign > 1)
					{
						// Every description after the first starts on a new line with three
						// spaces. It is then joined with a single space, so that line begins with
						// four spaces.
						descriptionList.Add($"{Environment.NewLine}   {description}");
					}
					else
					{
						descriptionList.Add($"{description}");
					}

					// The summary uses the same sign prefix but is not wrapped here; the joined
					// summary is wrapped once below.
					shortDescriptionList.Add(prefixSign + GetSummary(detectedObject.Label));

					sign += 1;
				}
			}

			string shortDescription = string.Join(" ", shortDescriptionList);
			if (haveFurtherCheck)
			{
				shortDescription += TranslateHelper.Translate("FurtherCheck");
			}

			// Wrapping runs after "FurtherCheck" is appended, so that text is included in the
			// row-width count.
			shortDescription = StringFormat(shortDescription, 80, emptyCount);

			string description1 = string.Join(" ", descriptionList);

			return new AIReportDescriptionInfo(prefixDescription + description1, prefixDescription + shortDescription);
		}
		#endregion

		#region private method
		/// <summary>
		/// Width counting treats characters from 0x4E00 to 0x9FA5 (CJK unified ideographs) as two
		/// columns and all others as one. When the running width reaches rowLength, the string
		/// breaks and the next line starts with emptyCount spaces. The character that triggered the
		/// break is not counted on the new line, because the counter resets to 0. The result is
		/// built by repeated string concatenation.
		/// </summary>
		private static string StringFormat(string str, int rowLength, int emptyCount)
		{
			string dest = string.Empty;
			var charLength = 0;
			char[] charArray = str.ToCharArray();
			for (var i = 0; i < charArray.Length; i++)
			{
				if ((charArray[i] >= 0x4E00) && (charArray[i] <= 0x9fa5))
					charLength = charLength + 2;
				else
					charLength = charLength + 1;

				if (charLength >= rowLength)
				{
					// In English a break happens only on a space, so once the width passes
					// rowLength the line keeps growing until the next space. In Chinese any
					// character can break. For any other CurrentLanguage value the text is never
					// wrapped.
					if ((TranslateHelper.CurrentLanguage == "English" && charArray[i] == ' ') ||
					    TranslateHelper.CurrentLanguage == "Chinese")
					{
						// A punctuation character stays at the end of the current line, and the
						// newline and indent follow it unless it is the last character. Everything
						// else, including an English space, since a space is not punctuation, is
						// moved to the start of the new line after the indent.
						if (char.IsPunctuation(charArray[i]))
						{
							dest += charArray[i].ToString();
							// Skipping the break on the final character keeps the string from
							// ending with a newline and trailing indent.
							if (i != charArray.Length - 1)
							{
								dest += Environment.NewLine;

								for (int j = 0; j < emptyCount; j++)
								{
									dest += $" ";
								}
							}
						}
						else
						{
							dest += Environment.NewLine;

							for (int j = 0; j < emptyCount; j++)
							{
								dest += $" ";
							}

							dest += charArray[i].ToString();
						}

						charLength = 0;
						continue;
					}
				}

				dest += charArray[i].ToString();
			}

			return dest;
		}

		/// <summary>
		/// Summary text for one label. Every BIRADS2–BIRADS5 and Lipoma key is formatted with an
		/// empty first argument and the lowercased translated quadrant as the second. BIRADS1 uses
		/// its key as is, and any other label yields an empty string, leaving only the sign prefix
		/// in the summary.
		/// </summary>
		private static string GetSummary(AILabelEnum aILabelEnum)
		{
			switch (aILabelEnum)
			{
				case AILabelEnum.BIRADS1:
					return TranslateHelper.Translate("BIRADS1SummaryKey");
				case AILabelEnum.Lipoma:
					return string.Format(TranslateHelper.Translate("LipomaSummaryKey"), "", TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant());
				case AILabelEnum.BIRADS2:
					return string.Format(TranslateHelper.Translate("BIRADS2SummaryKey"), "", TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant());
				case AILabelEnum.BIRADS3:
					return string.Format(TranslateHelper.Translate("BIRADS3SummaryKey"), "", TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant());
				case AILabelEnum.BIRADS4A:
					return string.Format(TranslateHelper.Translate("BIRADS4ASummaryKey"), "", TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant());
				case AILabelEnum.BIRADS4B:
					return string.Format(TranslateHelper.Translate("BIRADS4BSummaryKey"), "", TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant());
				case AILabelEnum.BIRADS4C:
					return string.Format(TranslateHelper.Translate("BIRADS4CSummaryKey"), "", TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant());
				case AILabelEnum.BIRADS5:
					return string.Format(TranslateHelper.Translate("BIRADS5SummaryKey"), "", TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant());
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Chooses the detailed text by label. Lipoma is handled inline: with no usable size it
		/// uses the plain key with position and quadrant, otherwise the custom format with the size
		/// string as well. The BIRADS2–BIRADS5 labels go to their own builders, and any other label
		/// yields an empty string.
		/// </summary>
		private static string GetDescription(DetectedObjectInfo detectedObjectInfo)
		{
			switch (detectedObjectInfo.Label)
			{
				case AILabelEnum.BIRADS1:
					return TranslateHelper.Translate("BIRADS1DescriptionKey");
				case AILabelEnum.Lipoma:
					var lipomaSize = GetLesionSizeDescription(detectedObjectInfo);
					// "0X0cm" is the marker GetLesionSizeDescription returns when both lengths
					// convert to 0 cm; it is treated the same as no size.
					if (lipomaSize == null  || lipomaSize.Item1 == "0X0cm")
					{
						return string.Format(TranslateHelper.Translate("LipomaDescriptionKey"), TranslateHelper.Translate(_breastImageLocationInfo?.Position.ToString()).ToLowerInvariant(), TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant());
					}
					else
					{
						return string.Format(TranslateHelper.Translate("CustomLipomaDescriptionFormat"), TranslateHelper.Translate(_breastImageLocationInfo?.Position.ToString()).ToLowerInvariant(), TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant(), lipomaSize.Item1);
					}

				case AILabelEnum.BIRADS2:
					return GetBIRads2Description(detectedObjectInfo);
				case AILabelEnum.BIRADS3:
					return GetBIRads3Description(detectedObjectInfo);
				case AILabelEnum.BIRADS4A:
					return GetBIRads4ADescription(detectedObjectInfo);
				case AILabelEnum.BIRADS4B:
					return GetBIRads4BDescription(detectedObjectInfo);
				case AILabelEnum.BIRADS4C:
					return GetBIRads4CDescription(detectedObjectInfo);
				case AILabelEnum.BIRADS5:
					return GetBIRads5Description(detectedObjectInfo);
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// The custom BIRADS2 text is used only for an "Anechoic" content type with a known,
		/// non-zero size. Its arguments are position, quadrant, size, width-to-height relation,
		/// boundary and orientation.
		/// </summary>
		private static string GetBIRads2Description(DetectedObjectInfo detectedObjectInfo)
		{
			string contentType = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.ContentType);
			var lesionSize = GetLesionSizeDescription(detectedObjectInfo);
			if (contentType == "Anechoic" && lesionSize != null && lesionSize.Item1 != "0X0cm")
			{
				string boundary = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Boundary);
				string orientation = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Orientation);
					return string.Format(
						TranslateHelper.Translate("CustomBIRADS2DescriptionFormat"),
						TranslateHelper.Translate(_breastImageLocationInfo?.Position.ToString()).ToLowerInvariant(),
						TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant(),
						lesionSize.Item1, lesionSize.Item2,
						TranslateHelper.Translate(boundary), TranslateHelper.Translate(orientation));
				
			}
			// Here lesionSize may be null. The null-conditional arguments then pass nulls, which
			// string.Format renders as empty text.
			return string.Format(TranslateHelper.Translate("BIRADS2DescriptionKey"), TranslateHelper.Translate(_breastImageLocationInfo?.Position.ToString()).ToLowerInvariant(), TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant(), lesionSize?.Item1, lesionSize?.Item2);
		}

		/// <summary>
		/// Returns the plain BIRADS3 text when the size is unknown or zero. Otherwise it chooses
		/// between two custom formats by shape, echo, calcification, orientation and size relation.
		/// </summary>
		private static string GetBIRads3Description(DetectedObjectInfo detectedObjectInfo)
		{
			var lesionSize = GetLesionSizeDescription(detectedObjectInfo);
			if (lesionSize == null || lesionSize.Item1 == "0X0cm")
			{
				return string.Format(TranslateHelper.Translate("BIRADS3DescriptionKey"), TranslateHelper.Translate(_breastImageLocationInfo?.Position.ToString()).ToLowerInvariant(), TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant());
			}

			string boundary = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Boundary);
			string orientation = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Orientation);
			// Despite its name, this variable reads the AbnormalCalcification description, and
			// echogenicFoci reads the Echo description. The checks below compare those values.
			string lesionBoundary = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.AbnormalCalcification);
			string echogenicFoci = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Echo);
			// The Boundary value is compared against the shape values "Oval" and "Round". Only
			// those shapes, together with an "AbruptInterface" echo or "Macrocalcifications",
			// reach the custom formats.
			if (boundary == "Oval" || boundary == "Round")
			{
				if (echogenicFoci == "AbruptInterface" || lesionBoundary == "Macrocalcifications")
				{
					// Both "Parallel" and wider-than-tall select the first custom format, and only
					// one of them selects Format1. For example, Oval, AbruptInterface, Parallel
					// and 1.2cm x 0.8cm ("<1") selects CustomBIRADS3DescriptionFormat; a
					// NonParallel orientation with the same size selects Format1.
					if (orientation == "Parallel" && lesionSize.Item2 == "<1")
					{
						return string.Format(TranslateHelper.Translate("CustomBIRADS3DescriptionFormat"), TranslateHelper.Translate(_breastImageLocationInfo?.Position.ToString()).ToLowerInvariant(), TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant(), lesionSize.Item1, lesionSize.Item2, TranslateHelper.Translate(boundary));
					}
					if (lesionSize.Item2 == "<1" || orientation == "Parallel")
					{
						return string.Format(TranslateHelper.Translate("CustomBIRADS3DescriptionFormat1"), TranslateHelper.Translate(_breastImageLocationInfo?.Position.ToString()).ToLowerInvariant(), TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant(), lesionSize.Item1, lesionSize.Item2, TranslateHelper.Translate(boundary));
					}
				}
			}

			return string.Format(TranslateHelper.Translate("BIRADS3DescriptionKey"), TranslateHelper.Translate(_breastImageLocationInfo?.Position.ToString()).ToLowerInvariant(), TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant(), lesionSize.Item1, lesionSize.Item2);

		}

		/// <summary>
		/// BIRADS4A uses the custom format when any one of three findings is present: Irregular
		/// boundary, EchogenicHalo echo or NonCircumscribed lesion boundary. That format receives
		/// eight arguments, with the four translated finding values after position, quadrant, size
		/// and relation.
		/// </summary>
		private static string GetBIRads4ADescription(DetectedObjectInfo detectedObjectInfo)
		{
			var lesionSize = GetLesionSizeDescription(detectedObjectInfo);
			if (lesionSize == null || lesionSize.Item1 == "0X0cm")
			{
				return string.Format(TranslateHelper.Translate("BIRADS4ADescriptionKey"), TranslateHelper.Translate(_breastImageLocationInfo?.Position.ToString()).ToLowerInvariant(), TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant());
			}

			string boundary = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Boundary);
			string orientation = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Orientation);
			string echogenicFoci = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Echo);
			string lesionBoundary = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.LesionBoundary);
			if (boundary == "Irregular" || echogenicFoci == "EchogenicHalo" || lesionBoundary == "NonCircumscribed")
			{
				return string.Format(TranslateHelper.Translate("CustomBIRADS4ADescriptionFormat"), TranslateHelper.Translate(_breastImageLocationInfo?.Position.ToString()).ToLowerInvariant(), TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant(), lesionSize.Item1, lesionSize.Item2, TranslateHelper.Translate(boundary), TranslateHelper.Translate(orientation), TranslateHelper.Translate(echogenicFoci), TranslateHelper.Translate(lesionBoundary));
			}

			return string.Format(TranslateHelper.Translate("BIRADS4ADescriptionKey"), TranslateHelper.Translate(_breastImageLocationInfo?.Position.ToString()).ToLowerInvariant(), TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant(), lesionSize.Item1, lesionSize.Item2);
		}

		private static string GetBIRads4BDescription(DetectedObjectInfo detectedObjectInfo)
		{
			var lesionSize = GetLesionSizeDescription(detectedObjectInfo);
			if (lesionSize == null || lesionSize.Item1 == "0X0cm")
			{
				return string.Format(TranslateHelper.Translate("BIRADS4BDescriptionKey"), TranslateHelper.Translate(_breastImageLocationInfo?.Position.ToString()).ToLowerInvariant(), TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant());
			}

			string boundary = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Boundary);
			string orientation = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Orientation);
			string echogenicFoci = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Echo);
			string lesionBoundary = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.LesionBoundary);
			string abnormalCalcification = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.AbnormalCalcification);
			// The custom BIRADS4B text needs any two of Irregular, EchogenicHalo and
			// NonCircumscribed, or a NonParallel orientation alone, or CalcificationsInMass alone.
			// The calcification value decides the branch but is not passed to the format.
			if ((boundary == "Irregular" && echogenicFoci == "EchogenicHalo") ||
			    (lesionBoundary == "NonCircumscribed" && echogenicFoci == "EchogenicHalo") || (lesionBoundary == "NonCircumscribed" && boundary == "Irregular") || orientation == "NonParallel" ||
			    abnormalCalcification == "CalcificationsInMass")
			{
				return string.Format(TranslateHelper.Translate("CustomBIRADS4BDescriptionFormat"),
					TranslateHelper.Translate(_breastImageLocationInfo?.Position.ToString()).ToLowerInvariant(), TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant(),
					lesionSize.Item1, lesionSize.Item2,
					TranslateHelper.Translate(boundary),
					TranslateHelper.Translate(orientation),
					TranslateHelper.Translate(echogenicFoci),
					TranslateHelper.Translate(lesionBoundary));
			}

			return string.Format(TranslateHelper.Translate("BIRADS4BDescriptionKey"), TranslateHelper.Translate(_breastImageLocationInfo?.Position.ToString()).ToLowerInvariant(), TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant(), lesionSize.Item1, lesionSize.Item2);
		}

		private static string GetBIRads4CDescription(DetectedObjectInfo detectedObjectInfo)
		{
			var lesionSize = GetLesionSizeDescription(detectedObjectInfo);
			if (lesionSize == null || lesionSize.Item1 == "0X0cm")
			{
				return string.Format(TranslateHelper.Translate("BIRADS4CDescriptionKey"), TranslateHelper.Translate(_breastImageLocationInfo?.Position.ToString()).ToLowerInvariant(), TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant());
			}

			string boundary = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Boundary);
			string orientation = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Orientation);
			string echogenicFoci = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Echo);
			string lesionBoundary = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.LesionBoundary);
			string abnormalCalcification = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.AbnormalCalcification);
			// BIRADS4C needs one of the three findings and also a NonParallel orientation. Its
			// custom format receives only the translated orientation after the size and relation.
			if (boundary == "Irregular" || echogenicFoci == "EchogenicHalo" || lesionBoundary == "NonCircumscribed")
			{
				if (orientation == "NonParallel")
				{
					return string.Format(TranslateHelper.Translate("CustomBIRADS4CDescriptionFormat"), TranslateHelper.Translate(_breastImageLocationInfo?.Position.ToString()).ToLowerInvariant(), TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant(), lesionSize.Item1, lesionSize.Item2, TranslateHelper.Translate(orientation));
				}
			}

			return string.Format(TranslateHelper.Translate("BIRADS4CDescriptionKey"), TranslateHelper.Translate(_breastImageLocationInfo?.Position.ToString()).ToLowerInvariant(), TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant(), lesionSize.Item1, lesionSize.Item2);

		}

		private static string GetBIRads5Description(DetectedObjectInfo detectedObjectInfo)
		{
			var lesionSize = GetLesionSizeDescription(detectedObjectInfo);
			if (lesionSize == null || lesionSize.Item1 == "0X0cm")
			{
				return string.Format(TranslateHelper.Translate("BIRADS5DescriptionKey"), TranslateHelper.Translate(_breastImageLocationInfo?.Position.ToString()).ToLowerInvariant(), TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant());
			}

			string echogenicFoci = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Echo);
			string lesionBoundary = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.LesionBoundary);
			string abnormalCalcification = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.AbnormalCalcification);
			// BIRADS5 uses the custom text only when the lesion is taller than wide and has both
			// an EchogenicHalo echo and a NonCircumscribed boundary.
			if (lesionSize.Item2 == ">1" && echogenicFoci == "EchogenicHalo" && lesionBoundary == "NonCircumscribed")
			{
				return string.Format(TranslateHelper.Translate("CustomBIRADS5DescriptionFormat"), TranslateHelper.Translate(_breastImageLocationInfo?.Position.ToString()).ToLowerInvariant(), TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant(), lesionSize.Item1, lesionSize.Item2);
			}

			return string.Format(TranslateHelper.Translate("BIRADS5DescriptionKey"), TranslateHelper.Translate(_breastImageLocationInfo?.Position.ToString()).ToLowerInvariant(), TranslateHelper.Translate(_breastImageLocationInfo?.Quadrant.ToString()).ToLowerInvariant(), lesionSize.Item1, lesionSize.Item2);
		}

		/// <summary>
		/// Returns null when the object has no LesionSize description or its text is empty.
		/// Otherwise it returns the size text and the vertical-to-horizontal relation. For example,
		/// 120 px by 80 px at 0.01 cm per pixel gives "1.2cm x 0.8cm" and "&lt;1".
		/// </summary>
		private static Tuple<string, string> GetLesionSizeDescription(DetectedObjectInfo detectedObjectInfo)
		{
			var sizeDescription = detectedObjectInfo.Descriptions?.FirstOrDefault(d => d.DescriptionType == EnumDescriptionType.LesionSize);
			if (sizeDescription == null || string.IsNullOrEmpty(sizeDescription.Description))
			{
				return null;
			}

			// The LesionSize description holds JSON for AILesionSizeInfo with pixel lengths. The
			// conversion to cm uses the pixel length stored by the current GetLesionDescription
			// call.
			var lesionSize = Newtonsoft.Json.JsonConvert.DeserializeObject<AILesionSizeInfo>(sizeDescription.Description);
			var horizontalLengthInCm = ConvertPxTocm(lesionSize.HorizontalLengthInPixel);
			var verticalLengthInCm = ConvertPxTocm(lesionSize.VerticalLengthInPixel);
			// The numbers are formatted with default double-to-string formatting, so the decimal
			// separator follows the current culture.
			string lesionSizeStr = horizontalLengthInCm == 0 && verticalLengthInCm == 0 ? "0X0cm" : $"{horizontalLengthInCm}cm x {verticalLengthInCm}cm";
			// ">1" means taller than wide, "<1" wider than tall, and "=1" means equal lengths
			// after rounding to two decimals.
			string relation = "=1";

			if (verticalLengthInCm > horizontalLengthInCm)
			{
				relation = ">1";
			}
			else if (verticalLengthInCm < horizontalLengthInCm)
			{
				relation = "<1";
			}

			return new Tuple<string, string>(lesionSizeStr, relation);

		}

		private static double ConvertPxTocm(double pxValue)
		{
			// Rounds to two decimals with Math.Round's default midpoint-to-even rule; for example,
			// 150 px at 0.01 cm per pixel gives 1.5.
			return Math.Round(pxValue * _imagePixelLength, 2);
		}

		/// <summary>
		/// Returns the first description of the given type, or an empty string when none exists or
		/// the Descriptions list is null.
		/// </summary>
		private static string GetDescriptionValue(DetectedObjectInfo detectedObjectInfo, EnumDescriptionType descriptionType)
		{
			var description = detectedObjectInfo.Descriptions?.FirstOrDefault(d => d.DescriptionType == descriptionType);
			if (description != null)
			{
				return description.Description;
			}

			return string.Empty;
		}
		#endregion
	}
}
