// Namespaces that files name only in using directives; no type in them is used, so empty
// declarations are enough for the directives to resolve.
namespace UI { }
namespace UI.Common2 { }
namespace UI.PanelMain { }
namespace UI.Mail { }
namespace AIState { }
namespace XMLDatabase.Engine { }
namespace com.telterex.modui { }
