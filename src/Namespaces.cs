// Namespaces that files of the game import but that hold none of the game's classes. R2, R2.Util,
// Assets.Scripts.R2Core and OBRANOR.Util are declared where their classes are.

namespace R2.Utils { }
namespace R2.UnityEx { }
namespace R2.DataTable { }
namespace R2.Tool { }
namespace R2.TableFile { }
namespace R2Common { }
namespace R2Utility { }
namespace R3Core { }
namespace Assets.Scripts.Model { }
namespace Assets.Scripts.Extension { }
namespace Mogo.Util { }
namespace Mogo.Game { }
namespace drpg { }
namespace PurpleNetwork.Messages { }
namespace Logic { }
namespace spine { }
namespace message { }
namespace com.game.utils { }
namespace com.game.Public.Confirm { }
namespace LT.Model { }
namespace Ghost.Utils { }
namespace GameDefine { }
