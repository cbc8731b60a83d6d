namespace Rallato.Chart.Geometry { }
namespace Rallato.Chart.Paint { }
namespace Rallato.Chart.Data { }
namespace Rallato.Chart.History { }
namespace Rallato.Chart.Engine3D.PaintMini.PaintType { }
namespace MathUtil { }
namespace ImportBigFiles { }
namespace ClassLib3DMemMap { }
namespace ThreeDMemMap { }
namespace Rallato.POAssist.Utilities { }
namespace Rallato.Shared.Nondb.PaintType { }
namespace Infragistics.Win.UltraWinToolTip { public class UltraToolTipManager : System.ComponentModel.Component {} }
namespace Microsoft.DirectX { public struct Matrix {} public struct Quaternion {} public struct Vector4 {} }
namespace Microsoft.DirectX.Direct3D { public class Texture {} public partial class CustomVertex {} public class Caps {} public enum Format {} public class TextureStateManagerCollection {} public class SamplerStateManagerCollection {} public class RenderStateManager {} public struct Material {} public enum BehaviorFlags {} }
namespace Rallato.Chart.Engine3D { public class MeshObject {} public class tooth : MeshObject {} public class Paint3dRecord {} public enum EMeshType {} public class GraphicsArcBall {} public class D3DSettings {} public class D3DEnumeration {} public class Attitude {} public class ArchView {} }
namespace Microsoft.DirectX.Direct3D { public partial class CustomVertex { public struct PositionNormalTextured {} public struct PositionTextured {} public struct PositionColored {} public struct TransformedColored {} } }
namespace Microsoft.DirectX.Direct3DX {}
