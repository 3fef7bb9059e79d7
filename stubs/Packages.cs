// Stand-in for packages that src names only in `using` lines (no Unity here): DG.Tweening, HighlightingSystem, MHLab.PATCH.*,
// UnityEngine.Networking. A namespace is only seen through a type in it, hence one empty type each.
namespace DG.Tweening { class Package { } }
namespace HighlightingSystem { class Package { } }
namespace MHLab.PATCH { class Package { } }
namespace MHLab.PATCH.IO { class Package { } }
namespace MHLab.PATCH.Security { class Package { } }
namespace MHLab.PATCH.Serialization { class Package { } }
namespace MHLab.PATCH.Utilities { class Package { } }
namespace UnityEngine.Networking { class Package { } }
