/*
 * Holds one configuration entry as a string value addressed by category and name.
 */
namespace Shared.MivaLin.Contracts.Model{
public class AppConfigContract {
public string category { get; set; }
public string name { get; set; }
public string value { get; set; }

public AppConfigContract() { }
}
}
