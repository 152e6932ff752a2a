// Stand-in for the DevExpress.Blazor package (not served by any registry): the enums that
// CreditorForm.razor writes, with only the members it writes.
namespace DevExpress.Blazor;

public enum ToolbarItemAlignment { Left, Right }

public enum ButtonRenderStyle { Danger, Success, Secondary }

public enum ToolbarItemRenderStyleMode { Contained }

public enum CaptionPosition { Vertical }

public enum TabsRenderMode { OnDemand }

public enum GroupExpandButtonDisplayMode { Hidden }

public enum LayoutAnimationType { Slide }

public enum MaskMode { RegEx }

public enum MaskAutoCompleteMode { Strict }

public enum MemoResizeMode { Vertical }
