/*
 * Runs a remote API command on one terminal and turns the API tree it sends back into lists of
 * nodes. Excute first subscribes OnApiUpdated to RemoteManager.ApiUpdated. It then sends the
 * request, either as a script with four string parameters or as a direct API request, depending on
 * the terminal check. When an ApiUpdated event for this terminal arrives, the handler stops the
 * response timer and detaches itself. On success it deserializes the XML into RootApiInfo and
 * fills the mode, keyboard and function lists by matching each child's key against the fixed name
 * lists. Cancel, SetTaskStatus and the failure path of Excute also detach the handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task
{
    public class ExecuteApiTask : RmTask
    {
        /// <summary>
        /// In Excute a null Arg becomes int.MaxValue, and any other value is unboxed with an int
        /// cast, so it must hold a boxed int. Anything else throws inside the try, and Excute then
        /// returns UnknownError.
        /// </summary>
        public object Arg { get; }
        /// <summary>
        /// Sent unchanged as the "Loops" parameter, or as the last argument of the direct request,
        /// separately from the count derived from Arg.
        /// </summary>
        public int Loops { get; }
        public string Path { get; }
        public ApiInfo RootApiInfo { get; private set; }
        /// <summary>
        /// Cleared and rebuilt on each successful reply, in this order: keyboard children whose key
        /// matches a mode name, then "Auto" and "Freeze" if present, then matching children of the
        /// touch screen's Functions node.
        /// </summary>
        public List<ApiInfo> ModeApiInfos { get; } = new List<ApiInfo>();
        /// <summary>
        /// Holds the direct children of the "Touch Screen" node whose key matches a mode name.
        /// </summary>
        public List<ApiInfo> AvailableModeApiInfos { get; } = new List<ApiInfo>();
        /// <summary>
        /// Assigned a deferred Where query, so it is re-evaluated on each enumeration. It is only
        /// reassigned when a Keyboard node exists, so otherwise it keeps the result of the previous
        /// reply.
        /// </summary>
        public IEnumerable<ApiInfo> KeyBoardApiInfos { get; private set; } = new List<ApiInfo>();
        public IEnumerable<ApiInfo> FunctionApiInfos { get; private set; } = new List<ApiInfo>();

        /// <summary>
        /// Compared after ToLower on both sides with Item2 of GetDescriptionAndKey, so matching
        /// ignores case. It is used for keyboard children, touch-screen children and Functions
        /// children.
        /// </summary>
        private readonly IEnumerable<string> ModesDescriptionList = new List<string>
        {
            "M",
            "B",
            "Harmonic",
            "4D",
            "CF",
            "PDI",
            "TVI",
            "PW",
            "TD",
            "CW",
            "HAR",
            "3D",
            "Free3D",
            "STIC",
            "MCut",
            "Strain TM",
            "SRV",
            "CBI",
            "2D",
            "NGS",
            "VFlow",
            "VFlash",
            "TDI",
            "弹性成像",
            "EI",
            "TVM",
            "CM",
            "ECG"
        };

        private readonly IEnumerable<string> KeyboardDescriptionList = new List<string>
        {
            "Depth",
            "Left",
            "Right",
            "Rotation",
            "Zoom",
            "Single",
            "Dual",
            "Quad"
        };

        /// <summary>
        /// Matched the same case-insensitive way, but only against the children of the touch
        /// screen's Functions node.
        /// </summary>
        private readonly IEnumerable<string> FunctionDescriptionList = new List<string>
        {
            "Center Line",
            "中心线",
            "Duplex",
            "双同步",
            "Display format",
            "显示格式",
            "Full Screen",
            "全屏",
            "Sync Display",
            "同步显示",
            "Cine/Single",
            "电影/单帧",
            "Image Reference",
            "参考图像",
            "Needle Enhance",
            "穿刺增强",
            "TView",
            "立体血流",
            "VLuminous Flow",
            "Sync ROI",
            "BC同宽",
            "Triplex",
            "三同步"
        };

        public ExecuteApiTask(TerminalDetail terminal, string path, object arg, int loops) : base(terminal)
        {
            TaskType = TaskType.ExecuteApi;
            Path = path;
            Arg = arg;
            Loops = loops;
        }

        /// <summary>
        /// The response timer is stopped before the cancel request is sent. The handler is removed
        /// in finally, so it is detached even when the send throws.
        /// </summary>
        public override async System.Threading.Tasks.Task Cancel()
        {
            try
            {
                StopCheckResponseTime();
                await RemoteManager.SendCancelRequest(Terminal.Id, TaskType.ExecuteApi,
                    Protocol.Infrastructures.TaskStatus.Canceled, DetailType.ApiCanceled);
            }
            catch (Exception exception)
            {
                Logger.WriteLineError($"Cancel execute api failed:{exception}");
            }
            finally
            {
                RemoteManager.ApiUpdated -= OnApiUpdated;
            }
        }

        public override async Task<RmTerminalStatus> Excute()
        {
            try
            {
                // Worked example: with Arg null, loops is 2147483647 and "Args" carries
                // "2147483647"; with Arg a boxed 5, "Args" carries "5".
                var loops = 0;
                if (Arg == null)
                    loops = int.MaxValue;
                else
                    loops = (int) Arg;
                CheckResponse();
                // The subscription is made before the request is sent, so a reply that arrives
                // while the send is awaited still reaches OnApiUpdated.
                RemoteManager.ApiUpdated += OnApiUpdated;
                if (Terminal.IsValidForScriptEngineRemoteMaintain())
                {
                    // Every value goes out as a string. ClientVersion is the version of the
                    // executing assembly.
                    var parameterMessages = new List<AdditionParameterMessage>
                    {
                        new AdditionParameterMessage
                        {
                            ParameterName = "Path",
                            ParameterType = "string",
                            ParameterValue = Path
                        },

                        new AdditionParameterMessage
                        {
                            ParameterName = "Args",
                            ParameterType = "string",
                            ParameterValue = loops.ToString()
                        },

                        new AdditionParameterMessage
                        {
                            ParameterName = "Loops",
                            ParameterType = "string",
                            ParameterValue = Loops.ToString()
                        },

                        new AdditionParameterMessage
                        {
                            ParameterName = "ClientVersion",
                            ParameterType = "string",
                            ParameterValue = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version
                                .ToString()
                        }
                    };
                    // The status returned here only reflects the send. The API content arrives
                    // later through OnApiUpdated.
                    return await RemoteManager.RunScriptAsync(Terminal.Id, Terminal.MainVersion, parameterMessages,
                        RemoteMaintenanceType.ExecuteApis);
                }
                return await RemoteManager.SendExcuteApiRequest(Terminal.Id, Path, loops, Loops);
            }
            catch (Exception exception)
            {
                // On a send failure the timer and the subscription are undone before the failed
                // status is recorded, so a late event cannot overwrite that status.
                StopCheckResponseTime();
                RemoteManager.ApiUpdated -= OnApiUpdated;
                Logger.WriteLineError($"Send run api command failed:{exception}");
                TaskStatus = new TaskStatusInfo(TaskType.ExecuteApi, Protocol.Infrastructures.TaskStatus.Faild, DetailType.ExecuteApiCommandFailed);
                return RmTerminalStatus.UnknownError;
            }
        }

        private void OnApiUpdated(object sender, ApiUpdateArgs e)
        {
            // Events for other terminals are ignored, and the handler stays subscribed for this
            // terminal's reply.
            if (e.TerminalId != Terminal.Id)
                return;
            StopCheckResponseTime();
            RemoteManager.ApiUpdated -= OnApiUpdated;
            // On failure the mode and function lists keep whatever the previous reply put in them.
            if (e.Failed)
            {
                TaskStatus = new TaskStatusInfo(TaskType.ExecuteApi, Protocol.Infrastructures.TaskStatus.Faild, DetailType.GetApiFailed);
                return;
            }

            ChangeApiInfo(e.ApiContent);
            // Success is recorded only after ChangeApiInfo has returned.
            TaskStatus = new TaskStatusInfo(TaskType.ExecuteApi, Protocol.Infrastructures.TaskStatus.Success, DetailType.Null);
        }

        private void ChangeApiInfo(string apiContent)
        {
            using (var sr = new StringReader(apiContent))
            {
                // Both lists are cleared before deserializing, so they stay empty if the XML
                // cannot be read.
                AvailableModeApiInfos.Clear();
                ModeApiInfos.Clear();
                var xmlSerializer = new XmlSerializer(typeof(ApiInfo));
                var apiInfo = (ApiInfo) xmlSerializer.Deserialize(sr);
                // The value maps are converted across the whole tree before the root is published.
                UpdateApiInfoMaps(apiInfo);
                RootApiInfo = apiInfo;
                // The top-level lookup uses an exact, case-sensitive key, unlike the name-list
                // matching below.
                var keyBoardApiInfo = apiInfo.Children.FirstOrDefault(d => d.GetDescriptionAndKey().Item2 == "Keyboard");
                if (keyBoardApiInfo != null)
                {
                    // AddRange enumerates the query immediately, so ModeApiInfos gets a fixed copy
                    // of the matches.
                    var mode1ApiInfos = keyBoardApiInfo.Children.Where(c =>
                        ModesDescriptionList.Any(l => l.ToLower() == c.GetDescriptionAndKey().Item2.ToLower()));
                    ModeApiInfos.AddRange(mode1ApiInfos);
                    var autoInfo = keyBoardApiInfo.Children.FirstOrDefault(c => c.GetDescriptionAndKey().Item2 == "Auto");
                    if (autoInfo != null)
                    {
                        ModeApiInfos.Add(autoInfo);
                    }

                    var freezeInfo =
                        keyBoardApiInfo.Children.FirstOrDefault(c => c.GetDescriptionAndKey().Item2 == "Freeze");
                    if (freezeInfo != null)
                    {
                        ModeApiInfos.Add(freezeInfo);
                    }

                    KeyBoardApiInfos = keyBoardApiInfo.Children.Where(c =>
                        KeyboardDescriptionList.Any(l => l.ToLower() == c.GetDescriptionAndKey().Item2.ToLower()));
                }

                // touchInfo may be null; the null-conditional calls then skip both the
                // available-mode and Functions steps.
                var touchInfo = apiInfo.Children.FirstOrDefault(d => d.GetDescriptionAndKey().Item2 == "Touch Screen");
                var availableModeApiInfos = touchInfo?.Children.Where(c =>
                    ModesDescriptionList.Any(l => l.ToLower() == c.GetDescriptionAndKey().Item2.ToLower())).ToList();
                if (availableModeApiInfos != null)
                {
                    AvailableModeApiInfos.AddRange(availableModeApiInfos);
                }
                // This node is matched on its Description property, not on the key from
                // GetDescriptionAndKey.
                var functionInfo = touchInfo?.Children.FirstOrDefault(c => c.Description == "Functions");
                if (functionInfo != null)
                {
                    var mode2ApiInfos = functionInfo.Children.Where(c =>
                        ModesDescriptionList.Any(l => l.ToLower() == c.GetDescriptionAndKey().Item2.ToLower()));
                    ModeApiInfos.AddRange(mode2ApiInfos);
                    FunctionApiInfos = functionInfo.Children.Where(c =>
                        FunctionDescriptionList.Any(l => l.ToLower() == c.GetDescriptionAndKey().Item2.ToLower()));
                }
            }
        }

        /// <summary>
        /// Post-order recursion converts children before their parent. A node with null or empty
        /// Children is still converted itself.
        /// </summary>
        private void UpdateApiInfoMaps(ApiInfo info)
        {
            if (info.Children != null && info.Children.Any())
            {
                foreach (var apiInfo in info.Children)
                {
                    UpdateApiInfoMaps(apiInfo);
                }
            }

            info.ChangeValuesMapStringToValuesMap();
        }

        /// <summary>
        /// Runs when the base class decides the status, as on a timeout. Errors are only logged,
        /// and the handler is removed either way.
        /// </summary>
        protected override void SetTaskStatus()
        {
            try
            {
                base.SetTaskStatus();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Task ExecuteApi TimeOut Failed:{e}");
            }
            finally
            {
                RemoteManager.ApiUpdated -= OnApiUpdated;
            }
        }
    }
}
