using UnityEngine;

/// <summary>
/// Class that runs at start to set dynamic game bounds.
/// </summary>
public class GameBounds : MonoBehaviour {
    public float BoundsThickness;		// Thickness of the bounds that catch the lost objects.
    public float BoundsMargin;		// Distance between game visible area and the bounds that catch lost objects.
    public float OffsetY;				// Game bounds vertical offset from top of the screen.
    public float OffsetYCollider;				// Game bounds vertical offset from top of the screen.

    public Bounds GameBorderBounds { get; private set; }		// Gamefiled boundaries.
    public Bounds ScreenBorderBounds { get; private set; }	// Bounds of the camera.

    private Camera _game_camera;
    private static GameBounds _instance = null;
    public static GameBounds Instance { get { return _instance; } }

    void Awake()
    {
    	_instance = this;
        _game_camera = Camera.main;
        // The aspect is fixed at 0.6, so the half width is 0.6 times orthographicSize on any
        // screen.
        _game_camera.aspect = 0.6f;

        Vector2 bounds = new Vector2(_game_camera.orthographicSize * _game_camera.aspect, _game_camera.orthographicSize);

        GameBorderBounds = new Bounds(
            new Vector3(transform.position.x, transform.position.y - OffsetY * bounds.y * 1f, transform.position.z),
            new Vector3(bounds.x * 2f, bounds.y * 2f * (1 + OffsetY)));

        ScreenBorderBounds = new Bounds(
            new Vector3(transform.position.x, transform.position.y + bounds.y, transform.position.z),
            new Vector3(bounds.x * 2f, bounds.y * 2f));

        // Colliders are placed by order: 0 left, 1 right, 2 bottom, 3 top.
        BoxCollider2D[] borders = GetComponents<BoxCollider2D>();
        for (int i = 0; i < borders.Length; ++i)
        {
            borders[i].center = new Vector2(
                i == 0 ? -bounds.x - BoundsThickness / 2f - BoundsMargin :
                    i == 1 ? bounds.x + BoundsThickness / 2f + BoundsMargin : 0,
                i == 2 ? -bounds.y * (1 + Mathf.Min(0, OffsetYCollider)) - BoundsThickness / 2f - BoundsMargin :
                    i == 3 ? bounds.y * (1 + Mathf.Max(0, OffsetYCollider)) + BoundsThickness / 2f + BoundsMargin : 0);

            borders[i].size = new Vector2(
                i == 2 || i == 3 ? (bounds.x + BoundsThickness + BoundsMargin) * 2f : BoundsThickness,
                i == 0 || i == 1 ? (bounds.y + BoundsThickness + BoundsMargin) * 2f : BoundsThickness);
        }
    }
}
