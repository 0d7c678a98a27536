// Stand-in for third-party libraries src/ names only in `using` lines: DG.Tweening, SimpleJSON,
// Ookii.Dialogs, SimpleFileBrowser, Myriad and Crosstales.FB. One empty placeholder type each, so
// that the namespace exists; nothing of them is called.
namespace DG.Tweening { public static class DOTween { } }
namespace SimpleJSON { public abstract class JSONNode { } }
namespace Ookii.Dialogs { public class VistaFileDialog { } }
namespace SimpleFileBrowser { public class FileBrowser { } }
namespace Myriad { public static class MyriadPlaceholder { } }
namespace Crosstales.FB { public class FileBrowser { } }
