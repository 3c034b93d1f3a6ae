/// <summary>
/// A press and its release; IsDragged when the pointer moved between them.
/// </summary>
public class ClickInfo
{
			public ClickInfo(bool isDragged)
			{
						IsDragged = isDragged;
			}

			public bool IsDragged { get; private set; }
}
