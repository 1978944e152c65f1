namespace Jalterel.CMS.Web.Admin.SharedModelsService {
using System.Xml.Serialization;
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
public partial class Panel {
    
    private EditInfo editField;
    
    private ListInfo listField;
    
    private PagerInfo pagerField;
    
    private ConditionInfo conditionField;
    
    private CommandInfo commandField;
    
    private NavigationInfo navigationField;
    
    private PanelContext contextField;
    
    private string nameField;
    
    private string labelField;
    
    public EditInfo edit {
        get {
            return this.editField;
        }
        set {
            this.editField = value;
        }
    }
    
    public ListInfo list {
        get {
            return this.listField;
        }
        set {
            this.listField = value;
        }
    }
    
    public PagerInfo pager {
        get {
            return this.pagerField;
        }
        set {
            this.pagerField = value;
        }
    }
    
    public ConditionInfo condition {
        get {
            return this.conditionField;
        }
        set {
            this.conditionField = value;
        }
    }
    
    public CommandInfo command {
        get {
            return this.commandField;
        }
        set {
            this.commandField = value;
        }
    }
    
    public NavigationInfo navigation {
        get {
            return this.navigationField;
        }
        set {
            this.navigationField = value;
        }
    }
    
    public PanelContext context {
        get {
            return this.contextField;
        }
        set {
            this.contextField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string label {
        get {
            return this.labelField;
        }
        set {
            this.labelField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
public partial class Layout {
    
    private Panel[] panelField;

    private UCControl uCControlField;
    
    [System.Xml.Serialization.XmlElementAttribute("panel")]
    public Panel[] panel {
        get {
            return this.panelField;
        }
        set {
            this.panelField = value;
        }
    }

    public UCControl UCContrl
    {
        get
        {
            return this.uCControlField;
        }
        set
        {
            this.uCControlField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
public partial class We7DataTable {
    
    private We7DataColumn[] dataColumnField;
    
    private string nameField;
    
    [System.Xml.Serialization.XmlElementAttribute("dataColumn")]
    public We7DataColumn[] dataColumn {
        get {
            return this.dataColumnField;
        }
        set {
            this.dataColumnField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
public partial class ModelInfo {
    
    private We7DataTable[] dataSetField;
    
    private Layout layoutField;
    
    private ModelType typeField;
    
    private string labelField;
    
    private string descField;
    
    private string parametersField;
    
    private bool authorityField;
    
    private string relationModelNameField;
    
    private string siteIDField;
    
    private string dBConnectionStringField;
    
    private bool isShareField;
    
    private System.DateTime updatedField;
    
    private string dBDriverField;
    
    private string dBTypeField;
    
    [System.Xml.Serialization.XmlArrayItemAttribute("dataTable", IsNullable=false)]
    public We7DataTable[] dataSet {
        get {
            return this.dataSetField;
        }
        set {
            this.dataSetField = value;
        }
    }
    
    public Layout layout {
        get {
            return this.layoutField;
        }
        set {
            this.layoutField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public ModelType type {
        get {
            return this.typeField;
        }
        set {
            this.typeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string label {
        get {
            return this.labelField;
        }
        set {
            this.labelField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string desc {
        get {
            return this.descField;
        }
        set {
            this.descField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string parameters {
        get {
            return this.parametersField;
        }
        set {
            this.parametersField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool authority {
        get {
            return this.authorityField;
        }
        set {
            this.authorityField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string RelationModelName {
        get {
            return this.relationModelNameField;
        }
        set {
            this.relationModelNameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string SiteID {
        get {
            return this.siteIDField;
        }
        set {
            this.siteIDField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string DBConnectionString {
        get {
            return this.dBConnectionStringField;
        }
        set {
            this.dBConnectionStringField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool IsShare {
        get {
            return this.isShareField;
        }
        set {
            this.isShareField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public System.DateTime Updated {
        get {
            return this.updatedField;
        }
        set {
            this.updatedField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string DBDriver {
        get {
            return this.dBDriverField;
        }
        set {
            this.dBDriverField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string DBType {
        get {
            return this.dBTypeField;
        }
        set {
            this.dBTypeField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
public partial class EditInfo {
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
public partial class ListInfo {
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
public partial class PagerInfo {
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
public partial class ConditionInfo {
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
public partial class CommandInfo {
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
public partial class NavigationInfo {
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
public partial class PanelContext {
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
public partial class UCControl {
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
public partial class We7DataColumn {
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
public enum ModelType {
    
    /// <remarks/>
    ARTICLE,
}

}
