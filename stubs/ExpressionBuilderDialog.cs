// Stand-in for the host's expression builder, which cannot be had here: a small modal form with
// one text box and OK and Cancel, that returns the edited text on OK.
using System.Drawing;
using System.Windows.Forms;

public class ExpressionBuilderDialog : Form
{
    private readonly TextBox expressionText = new TextBox();

    public ExpressionBuilderDialog(string expression)
    {
        Button okButton = new Button { Name = "okButton", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(136, 40) };
        Button cancelButton = new Button { Name = "cancelButton", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(216, 40) };
        expressionText.Name = "expressionText";
        expressionText.Text = expression;
        expressionText.SetBounds(8, 10, 284, 20);
        Controls.AddRange(new Control[] { expressionText, okButton, cancelButton });
        AcceptButton = okButton;
        CancelButton = cancelButton;
        ClientSize = new Size(300, 72);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Expression Builder";
    }

    public string Expression
    {
        get { return expressionText.Text; }
    }
}
