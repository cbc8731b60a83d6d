// Stand-in for the DirectX SDK sample framework's arc ball: it follows the mouse on its control and keeps
// a translation matrix, moved in the screen plane by dragging with the right button and along Z by
// dragging with the middle button (one window width of drag moves two units).
using System.Windows.Forms;
using Microsoft.DirectX;

public class GraphicsArcBall
{
    private int width = 1;
    private int height = 1;
    private int lastX, lastY;

    /// <summary>The translation so far; callers may also set it (to start a drag from a position).</summary>
    public Matrix internaltranslationMatrix = Matrix.Identity;

    public GraphicsArcBall(Control parent)
    {
        parent.MouseDown += OnMouseDown;
        parent.MouseMove += OnMouseMove;
    }

    public Matrix TranslationMatrix { get { return internaltranslationMatrix; } }

    /// <summary>The window size the drags are measured in; radius is the ball's radius as a fraction of it.</summary>
    public void SetWindow(int width, int height, float radius)
    {
        this.width = width > 0 ? width : 1;
        this.height = height > 0 ? height : 1;
    }

    private void OnMouseDown(object sender, MouseEventArgs e)
    {
        lastX = e.X;
        lastY = e.Y;
    }

    private void OnMouseMove(object sender, MouseEventArgs e)
    {
        float dx = 2.0f * (lastX - e.X) / width;
        float dy = 2.0f * (lastY - e.Y) / height;
        if (e.Button == MouseButtons.Right)
            internaltranslationMatrix = Matrix.Multiply(internaltranslationMatrix, Matrix.Translation(-dx, dy, 0));
        else if (e.Button == MouseButtons.Middle)
            internaltranslationMatrix = Matrix.Multiply(internaltranslationMatrix, Matrix.Translation(0, 0, dy));
        lastX = e.X;
        lastY = e.Y;
    }
}
