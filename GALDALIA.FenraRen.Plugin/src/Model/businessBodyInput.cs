namespace GALDALIA.FenraRen.Plugin.Model {
     
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class businessBodyInput {
        
        private string skpbhField;
        
        private string skpklField;
        
        private string keypwdField;
        
        private string fplxdmField;
        
        private string kplxField;
        
        private string tspzField;
        
        private string xhdwsbhField;
        
        private string xhdwmcField;
        
        private string xhdwdzdhField;
        
        private string xhdwyhzhField;
        
        private string ghdwsbhField;
        
        private string ghdwmcField;
        
        private string ghdwdzdhField;
        
        private string ghdwyhzhField;
        
        private string bmbbbhField;
        
        private string hsslbsField;
        
        private string zhslField;
        
        private string hjjeField;
        
        private string hjseField;
        
        private string jshjField;
        
        private string bzField;
        
        private string skrField;
        
        private string fhrField;
        
        private string kprField;
        
        private string jmbbhField;
        
        private string zyspmcField;
        
        private string qdbzField;
        
        private string ssyfField;
        
        private string kpjhField;
        
        private string yfpdmField;
        
        private string yfphmField;
        
        private string qmcsField;
        
        private businessBodyInputFyxm[] fyxmField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string skpbh {
            get {
                return this.skpbhField;
            }
            set {
                this.skpbhField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string skpkl {
            get {
                return this.skpklField;
            }
            set {
                this.skpklField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string keypwd {
            get {
                return this.keypwdField;
            }
            set {
                this.keypwdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fplxdm {
            get {
                return this.fplxdmField;
            }
            set {
                this.fplxdmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string kplx {
            get {
                return this.kplxField;
            }
            set {
                this.kplxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tspz {
            get {
                return this.tspzField;
            }
            set {
                this.tspzField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string xhdwsbh {
            get {
                return this.xhdwsbhField;
            }
            set {
                this.xhdwsbhField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string xhdwmc {
            get {
                return this.xhdwmcField;
            }
            set {
                this.xhdwmcField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string xhdwdzdh {
            get {
                return this.xhdwdzdhField;
            }
            set {
                this.xhdwdzdhField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string xhdwyhzh {
            get {
                return this.xhdwyhzhField;
            }
            set {
                this.xhdwyhzhField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ghdwsbh {
            get {
                return this.ghdwsbhField;
            }
            set {
                this.ghdwsbhField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ghdwmc {
            get {
                return this.ghdwmcField;
            }
            set {
                this.ghdwmcField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ghdwdzdh {
            get {
                return this.ghdwdzdhField;
            }
            set {
                this.ghdwdzdhField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ghdwyhzh {
            get {
                return this.ghdwyhzhField;
            }
            set {
                this.ghdwyhzhField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string bmbbbh {
            get {
                return this.bmbbbhField;
            }
            set {
                this.bmbbbhField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string hsslbs {
            get {
                return this.hsslbsField;
            }
            set {
                this.hsslbsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string zhsl {
            get {
                return this.zhslField;
            }
            set {
                this.zhslField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string hjje {
            get {
                return this.hjjeField;
            }
            set {
                this.hjjeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string hjse {
            get {
                return this.hjseField;
            }
            set {
                this.hjseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string jshj {
            get {
                return this.jshjField;
            }
            set {
                this.jshjField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string bz {
            get {
                return this.bzField;
            }
            set {
                this.bzField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string skr {
            get {
                return this.skrField;
            }
            set {
                this.skrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fhr {
            get {
                return this.fhrField;
            }
            set {
                this.fhrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string kpr {
            get {
                return this.kprField;
            }
            set {
                this.kprField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string jmbbh {
            get {
                return this.jmbbhField;
            }
            set {
                this.jmbbhField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string zyspmc {
            get {
                return this.zyspmcField;
            }
            set {
                this.zyspmcField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string qdbz {
            get {
                return this.qdbzField;
            }
            set {
                this.qdbzField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ssyf {
            get {
                return this.ssyfField;
            }
            set {
                this.ssyfField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string kpjh {
            get {
                return this.kpjhField;
            }
            set {
                this.kpjhField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string yfpdm {
            get {
                return this.yfpdmField;
            }
            set {
                this.yfpdmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string yfphm {
            get {
                return this.yfphmField;
            }
            set {
                this.yfphmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string qmcs {
            get {
                return this.qmcsField;
            }
            set {
                this.qmcsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("fyxm", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public businessBodyInputFyxm[] fyxm {
            get {
                return this.fyxmField;
            }
            set {
                this.fyxmField = value;
            }
        }
    }
}
