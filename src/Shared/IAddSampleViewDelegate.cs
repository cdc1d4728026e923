/*
 * Callbacks from the add-sample view: submit a sample with an error callback, reformat weight
 * text, report menu changes.
 */
using System;
using System.Collections.Generic;

namespace Shared
{
    public interface IAddSampleViewDelegate
    {
        void AddSample(string sample, Action errorAddingSampleCallback);
        string ReformatWeight(string weight);
        void MenuUpdated(List<DotsMenuComponent> components);
    }
}
