/*
 * Scrolls the renderer's main texture horizontally at scrollSpeed units per second, computing the
 * offset from total game time rather than adding up steps.
 */
using UnityEngine;

public class TextureOffsetAnim : MonoBehaviour
{
	private Renderer rend;
	[SerializeField] private float scrollSpeed = -0.5f;

	void Start()
	{
		rend = GetComponent<Renderer>();
	}

	void FixedUpdate()
	{
		float offset = Time.time * scrollSpeed;
		rend.material.mainTextureOffset = new Vector2(offset, 0);
	}
}
