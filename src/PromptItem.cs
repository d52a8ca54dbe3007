/*
 * Data for one prompt, loaded from a pack file or built as a locked preview. A non-empty
 * InputFieldsX replaces InputFields when input boxes are built.
 */
using System.Collections.Generic;

namespace PromptLumina
{
    public class PromptItem
    {
        public List<InputFieldItemX>? InputFieldsX { get; set; }
        public string Title { get; set; } = "";
        public string Template { get; set; } = "";
        public List<string> InputFields { get; set; } = new();
        public string Category { get; set; } = "";
        public string Id { get; set; } = "";
        public string Icon { get; set; } = "";
        public bool IsPro { get; set; }
        public string RequiredPack { get; set; } = "";
    }
}
