/*
 * In the editor, links a marker named like "Point_3" to its sibling "Point_4", drawing a line in
 * this marker's material colour and handing the show flag down the chain; the renderer is hidden
 * in every case.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DrawLineToNext : MonoBehaviour
{
	public bool show = false;
	Color color = Color.cyan;

	public void OnDrawGizmos()
	{
		if(!Application.isPlaying)
		{
			color = this.renderer.sharedMaterial.color;

			string name = this.gameObject.name;
			int i = name.LastIndexOf("_");

			string head = name.Substring(0, i);
			string tail = name.Substring(i + 1);

			int index;
			if(int.TryParse(tail, out index))
			{
				++index;

				var next_name = head + "_" + index.ToString();
				// Only direct children of the same parent are searched.
				Transform next = this.gameObject.transform.parent.FindChild(next_name);
				if(next != null)
				{
					if(show)
					{
						next.renderer.sharedMaterial.color
							= this.renderer.sharedMaterial.color;

						Debug.DrawLine(
							this.transform.position,
							next.position,
							color
						);
					}

					var script
						= next.gameObject.GetComponent<DrawLineToNext>();
					if(script != null)
					{
						// Passing show along lets one toggle reveal a whole chain over successive
						// gizmo passes.
						script.show = this.show;
					}

				}
			}
		}

		this.renderer.enabled = false;
	}
}
