// Stand-in for the DirectX SDK sample framework's arc ball: the engine keeps its own trackball for the
// camera and only seeds this one's translation matrix (read by nothing that runs), so it does not follow
// the mouse.
using System.Windows.Forms;
using Microsoft.DirectX;

public class GraphicsArcBall
{
    /// <summary>The translation so far; callers set it to start a drag from a position.</summary>
    public Matrix internaltranslationMatrix = Matrix.Identity;

    public GraphicsArcBall(Control parent) { }

    public Matrix TranslationMatrix { get { return internaltranslationMatrix; } }

    /// <summary>The window size the drags would be measured in; nothing here drags.</summary>
    public void SetWindow(int width, int height, float radius) { }
}
