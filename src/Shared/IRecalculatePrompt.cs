/*
 * Prompt contract with show and hide calls and no other members.
 */
using Shared;
using Shared.MivaLin;


namespace Shared
{
    public interface IRecalculatePrompt
    {
        void show();
        void hide();

    }
}
