// Stand-in for the AdvancedInspector editor extension.
using System;

namespace AdvancedInspector {
  public class CreateDerivedAttribute : Attribute { }
}
