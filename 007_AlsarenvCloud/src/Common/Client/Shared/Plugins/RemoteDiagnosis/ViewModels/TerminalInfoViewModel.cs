/*
 * Holds a terminal's id, name and model, plus a display description built once in the constructor.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    public class TerminalInfoViewModel
    {
        public string Id { get; set; }
        public string TerminalModel { get; set; }
        public string TerminalName { get; set; }
        public string TerminalDescription { get; set; }
        public TerminalInfoViewModel(string id, string name, string model)
        {
            Id = id;
            TerminalName = name;
            TerminalModel = model;
            // For example, model "X1" and name "Room 2" give "X1(Room 2)", and the description is
            // not rebuilt when the properties change later.
            TerminalDescription = model + "(" + name + ")";
        }
    }
}
