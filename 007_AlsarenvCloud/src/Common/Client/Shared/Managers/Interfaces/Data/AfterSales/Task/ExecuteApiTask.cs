/*
 * Asks a terminal to run an API at a path with an argument and loop count, then turns the XML API
 * tree it reports into grouped ApiInfo collections. Excute starts the response check, subscribes
 * to ApiUpdated and sends either a script-engine request or a direct API request, depending on
 * what the terminal supports. OnApiUpdated handles the first event for this terminal. It stops the
 * check, detaches itself, and either records a denial or rebuilds the groups through ChangeApiInfo
 * and UpdateApiInfoMaps before marking the task finished. Cancel, SetTaskStatus and the exception
 * path in Excute also detach the handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Task
{
    /// <summary>
    /// 执行Api任务
    /// </summary>
    public class ExecuteApiTask : RmTask
    {
        /// <summary>
        /// 模式描述
        /// </summary>
        private readonly IEnumerable<string> ModesDescriptionList = new List<string>()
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

        /// <summary>
        /// 硬件键盘描述列表
        /// </summary>
        private readonly IEnumerable<string> KeyboardDescriptionList = new List<string>()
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
        /// 软件功能描述列表
        /// </summary>
        private readonly IEnumerable<string> FunctionDescriptionList = new List<string>()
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
            "TView"
        };

        /// <summary>
        /// Api信息包含的参数
        /// </summary>
        public object Arg { get; }

        /// <summary>
        /// Api信息包含的循环
        /// </summary>
        public int Loops { get; }

        /// <summary>
        /// Api执行的路径
        /// </summary>
        public string Path { get; }

        /// <summary>
        /// 根级Api集合
        /// </summary>
        public ApiInfo RootApiInfo { get; private set; }

        /// <summary>
        /// 模式Api集合
        /// </summary>
        public List<ApiInfo> ModeApiInfos { get; }

        /// <summary>
        /// 可使用模式Api集合
        /// </summary>
        public List<ApiInfo> AvailableModeApiInfos { get; }

        /// <summary>
        /// 硬件键盘的Api集合
        /// </summary>
        public IEnumerable<ApiInfo> KeyBoardApiInfos { get; private set; }

        /// <summary>
        /// 软件功能的Api集合
        /// </summary>
        public IEnumerable<ApiInfo> FunctionApiInfos { get; private set; }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="terminal">数据模型</param>
        /// <param name="path">执行路径</param>
        /// <param name="arg">参数</param>
        /// <param name="loops">循环</param>
        public ExecuteApiTask(TerminalDetail terminal, string path, object arg, int loops)
            : base(terminal)
        {
            // The collections start empty, so readers see no groups rather than null until a
            // response has been parsed.
            KeyBoardApiInfos = new List<ApiInfo>();
            FunctionApiInfos = new List<ApiInfo>();
            ModeApiInfos = new List<ApiInfo>();
            AvailableModeApiInfos = new List<ApiInfo>();
            TaskType = TaskType.ExcuteApi;
            Path = path;
            Arg = arg;
            Loops = loops;
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <returns>task线程</returns>
        public override async System.Threading.Tasks.Task Cancel()
        {
            // Cancel stops the response check before asking the terminal to cancel. A failed
            // cancel request is logged and swallowed, and the finally block detaches the handler
            // either way.
            try
            {
                StopCheckResponseTime();
                await RemoteManager.SendCancelRequest(Terminal.Id, TaskType.ExcuteApi, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Canceled, DetailType.ExecuteApiCancel);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Cancel execute api failed:{0}", ex));
            }
            finally
            {
                RemoteManager.ApiUpdated -= OnApiUpdated;
            }
        }

        /// <summary>
        /// 执行任务
        /// </summary>
        /// <returns>执行任务返回的状态</returns>
        public override async Task<RmTerminalStatus> Excute()
        {
            try
            {
                // A null Arg becomes int.MaxValue. Otherwise Arg is unboxed, so it must hold a
                // boxed int; any other type throws InvalidCastException, which the catch below
                // turns into UnknownError with ExcuteApiError.
                int arg = 0;
                if (Arg == null)
                {
                    arg = int.MaxValue;
                }
                else
                {
                    arg = (int)Arg;
                }

                // The check and the subscription are both in place before the request goes out, so
                // a reply that arrives during the await is still handled.
                CheckResponse();
                RemoteManager.ApiUpdated += OnApiUpdated;
                // Script-engine terminals get every value as a string parameter, plus the client
                // assembly version. For example, a null Arg with Loops 3 sends Args "2147483647"
                // and Loops "3". Other terminals get the direct request with the int values.
                if (Terminal.IsValidForScriptEngineRemoteMaintain())
                {
                    var paraMessage = new List<AdditionParameterMessage>()
                    {
                        new AdditionParameterMessage()
                        {
                            ParameterName = "Path",
                            ParameterType = "string",
                            ParameterValue = Path
                        },
                        new AdditionParameterMessage()
                        {
                            ParameterName = "Args",
                            ParameterType = "string",
                            ParameterValue = arg.ToString()
                        },
                        new AdditionParameterMessage()
                        {
                            ParameterName = "Loops",
                            ParameterType = "string",
                            ParameterValue = Loops.ToString()
                        },
                        new AdditionParameterMessage()
                        {
                            ParameterName = "ClientVersion",
                            ParameterType = "string",
                            ParameterValue = Assembly.GetExecutingAssembly().GetName().Version.ToString()
                        }
                    };
                    return await RemoteManager.RunScriptAsync(Terminal.Id, Terminal.MainVersion, paraMessage, RemoteMaintenanceType.RunExecuteApi);
                }
                else
                {
                    return await RemoteManager.SendExcuteApiRequest(Terminal.Id, Path, arg, Loops);
                }
            }
            catch (Exception ex)
            {
                // A failed send undoes both the response check and the subscription, so no handler
                // is left waiting for a reply.
                StopCheckResponseTime();
                RemoteManager.ApiUpdated -= OnApiUpdated;
                Logger.WriteLineError(string.Format("Send run api command failed:{0}", ex));
                TaskStatus = new TaskStatusInfo(TaskType.ExcuteApi, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Failed, DetailType.ExcuteApiError);
                return RmTerminalStatus.UnknownError;
            }
        }

        /// <summary>
        /// Api属性更新事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">包含的内容</param>
        private void OnApiUpdated(object sender, ApiUpdateArgs e)
        {
            // Only the terminal id is checked, not the task type, so the first ApiUpdated for this
            // terminal completes the task.
            if (e.TerminalId != Terminal.Id)
            {
                return;
            }

            // The check stops and the handler detaches before the content is processed, so this
            // task ignores any later events.
            StopCheckResponseTime();
            RemoteManager.ApiUpdated -= OnApiUpdated;

            if (e.Failed)
            {
                TaskStatus = new TaskStatusInfo(TaskType.ExcuteApi, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Failed, DetailType.ExcuteApiDeny);
            }
            else
            {
                // The groups are rebuilt before TaskStatus becomes Finished. If the XML cannot be
                // deserialized, the exception leaves the handler before TaskStatus changes.
                ChangeApiInfo(e.ApiContent);
                TaskStatus = new TaskStatusInfo(TaskType.ExcuteApi, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Finished, DetailType.Success);
            }
        }

        /// <summary>
        /// 改变Api属性
        /// </summary>
        /// <param name="apiContent">Api内容</param>
        private void ChangeApiInfo(string apiContent)
        {
            using (var stringReader = new StringReader(apiContent))
            {
                // Both mode lists are cleared so a second response does not append to the first.
                // KeyBoardApiInfos and FunctionApiInfos are replaced only when their parent node
                // is present, so otherwise they keep their earlier value.
                AvailableModeApiInfos.Clear();
                ModeApiInfos.Clear();
                var serializer = new XmlSerializer(typeof(ApiInfo));
                var info = (ApiInfo)serializer.Deserialize(stringReader);
                // The whole tree is converted before it is published as RootApiInfo.
                UpdateApiInfoMaps(info);
                RootApiInfo = info;
                // Top-level nodes are found by exact, case-sensitive key, unlike the list lookups
                // below.
                var keyboardInfo = info.Children.FirstOrDefault((ApiInfo mode) => mode.GetDescriptionAndKey().Item2 == "Keyboard");
                if (keyboardInfo != null)
                {
                    // A child counts as a mode when its key equals an entry of
                    // ModesDescriptionList, ignoring case, so a key of "cf" matches "CF".
                    var apis = keyboardInfo.Children.Where((c) => this.ModesDescriptionList.Any((l) => l.ToLower() == c.GetDescriptionAndKey().Item2.ToLower()));
                    this.ModeApiInfos.AddRange(apis);
                    // Auto and Freeze are appended after the matched modes. ModeApiInfos thus runs
                    // keyboard modes, Auto, Freeze, then modes found under Functions.
                    ApiInfo autoApi = keyboardInfo.Children.FirstOrDefault((ApiInfo mode) => mode.GetDescriptionAndKey().Item2 == "Auto");
                    if (autoApi != null)
                    {
                        this.ModeApiInfos.Add(autoApi);
                    }

                    ApiInfo freezeApi = keyboardInfo.Children.FirstOrDefault((ApiInfo mode) => mode.GetDescriptionAndKey().Item2 == "Freeze");
                    if (freezeApi != null)
                    {
                        this.ModeApiInfos.Add(freezeApi);
                    }

                    // Where without ToList keeps this a deferred query, evaluated against
                    // keyboardInfo.Children each time it is enumerated.
                    this.KeyBoardApiInfos = keyboardInfo.Children.Where((c) => KeyboardDescriptionList.Any((l) => l.ToLower() == c.GetDescriptionAndKey().Item2.ToLower()));
                }

                var touchScreenApiInfo = info.Children.FirstOrDefault((ApiInfo mode) => mode.GetDescriptionAndKey().Item2 == "Touch Screen");
                // A missing Touch Screen node makes modes null through the ?. chain, which leaves
                // AvailableModeApiInfos empty.
                var modes = touchScreenApiInfo?.Children.Where((c) => this.ModesDescriptionList.Any((l) => l.ToLower() == c.GetDescriptionAndKey().Item2.ToLower()))?.ToList();
                if (modes != null)
                {
                    this.AvailableModeApiInfos.AddRange(modes);
                }

                // Functions is matched on Description, not on the key from GetDescriptionAndKey
                // used for the other nodes.
                var apiInfos = touchScreenApiInfo?.Children.FirstOrDefault((ApiInfo mode) => mode.Description == "Functions");
                if (apiInfos != null)
                {
                    // Modes found under Functions go into ModeApiInfos only, not into
                    // AvailableModeApiInfos.
                    var apis = apiInfos.Children.Where((c) => this.ModesDescriptionList.Any((l) => l.ToLower() == c.GetDescriptionAndKey().Item2.ToLower()));
                    this.ModeApiInfos.AddRange(apis);
                    // FunctionDescriptionList holds both English and Chinese labels for most
                    // functions, so either form of the key matches. The result is again a deferred
                    // query.
                    this.FunctionApiInfos = apiInfos.Children.Where((c) => this.FunctionDescriptionList.Any((l) => l.ToLower() == c.GetDescriptionAndKey().Item2.ToLower()));
                }
            }
        }

        /// <summary>
        /// 根据信息更新Api信息Map
        /// </summary>
        /// <param name="info">Api信息</param>
        private void UpdateApiInfoMaps(ApiInfo info)
        {
            // Recursion is post-order: children are converted before their parent, and a node with
            // null or no children only converts itself.
            if (info.Children != null && info.Children.Any())
            {
                foreach (var child in info.Children)
                {
                    UpdateApiInfoMaps(child);
                }
            }

            info.ChangeValuesMapStringToValuesMap();
        }

        /// <summary>
        /// 设置任务状态
        /// </summary>
        protected override void SetTaskStatus()
        {
            try
            {
                // Exceptions from the base status update are logged rather than rethrown, and the
                // finally block detaches the handler whatever happens.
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
