/// <summary>
/// Switches for parts of the game logic, read by the systems each frame. A system skips its work
/// while its switch is false; all are on.
/// </summary>
public class AIActionCtrl
{
	public static AIActionCtrl instance = new AIActionCtrl();

	/// <summary>
	/// AI thinking (AISystem).
	/// </summary>
	public bool AIAction = true;
	/// <summary>
	/// Id of the AI whose actions are logged while isAILog is false; -1 is no AI.
	/// </summary>
	public int id = -1;
	public bool isAILog = true;
	/// <summary>
	/// WillCaptureSystem and CaptureSystem1.
	/// </summary>
	public bool willCapture = true;
	/// <summary>
	/// DrawWallSystem.
	/// </summary>
	public bool isWall = true;
	/// <summary>
	/// PlayerCaptureRenderderSystem: all drawing, the screen test, the drawing of a cell.
	/// </summary>
	public bool isCaptrue = true;
	public bool isCaptrueInCamera = true;
	public bool isCaptrueRenderer = true;
	/// <summary>
	/// Territory computation (PlayerOccupationSystem, PlayerOccupationSystem1).
	/// </summary>
	public bool occupation = true;
	/// <summary>
	/// When false, PlayerOccupationSystem logs its stage timings.
	/// </summary>
	public bool isOccupation = true;
	/// <summary>
	/// MapTools.isInScreen tests the screen; when false every cell counts as on screen.
	/// </summary>
	public bool areaRenderer = true;
}
