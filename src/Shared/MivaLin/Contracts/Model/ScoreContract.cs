/*
 * Wraps an optional integer reliability that is null when absent.
 */
namespace Shared.MivaLin.Contracts.Model{
public class ScoreContract {
	public int? reliability { get; set; }
}
}
