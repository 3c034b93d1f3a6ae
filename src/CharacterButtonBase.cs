using System.Linq;
using Assets.Scripts.Core;
using UnityEngine;

public class CharacterButtonBase : MonoBehaviour
{
    private tk2dBaseSprite Sprite;

    public Character Character { get; private set; }
    public Transform TargetCommand;
    /// <summary>
    /// Holds the base sprite name; the disabled look uses the same name with "Off" appended.
    /// </summary>
    private object spriteName;
    private bool isEnabled;

    // Destaques:
    // habilitado: sprite normal.
    // desabilitado: sprite cinza + texto apagado.

    public bool IsEnabled
    {
        get
        {
            return this.isEnabled;
        }
        set
        {
            // Ignores repeated values so the sprite is not set again.
            if (this.isEnabled == value) return;

            this.isEnabled = value;
            // Turning off the collider also stops the button from receiving input while it is
            // disabled.
            this.collider.enabled = value;
            this.Sprite.SetSprite(this.spriteName + (value ? string.Empty : "Off"));
        }
    }

    public virtual void Awake()
    {
        // The Character has to sit on the grandparent of this button.
        this.Character = this.transform.parent.parent.GetComponent<Character>();

        this.Sprite = this.GetComponent<tk2dBaseSprite>();
        this.spriteName = this.Sprite.CurrentSprite.name;

        this.isEnabled = true;
    }

    /// <summary>
    /// Executa o comando.
    /// Tem que induzir os IButtons a não usarem.
    /// </summary>
    public void ExecuteCommand()
    {
        // Sem comando não faz nada
        if (this.TargetCommand == null) return;

        // Uses the first component on the target that implements ICommand and calls Execute with
        // null.
        var command = this.TargetCommand
            .GetComponents<MonoBehaviour>()
            .FirstOrDefault(b => b is ICommand) as ICommand;

        if (command == null) return;

        command.Execute(null);
    }
}
