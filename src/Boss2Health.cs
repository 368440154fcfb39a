/// <summary>
/// The second boss type; its health follows the same rules as Boss1Health.
/// </summary>
public class Boss2Health : Boss1Health
{
}
