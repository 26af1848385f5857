// The click delegate the ButtonClickHandler subclasses name unqualified: the same type as ButtonClickListener's, so their calls convert.
global using OnClickFunction = ButtonClickListener.OnClickFunction;
