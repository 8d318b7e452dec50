/*
 * The game's own namespaces that its files name in a using line and that hold no type yet.
 */
namespace _Functions { }
namespace RenroRix_tool { }
namespace _Data { }
namespace RenroRix_FPController { }
namespace MyCoolCodes { }
namespace A_InputManager { }
namespace A_Core.Extension.PlayMaker { }
namespace A_GameTools.Mustachio { }
namespace A_ThirdAsset { }
