using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using GALDALIA.FenraRen.Plugin.Core;
using System.Xml.Linq;

namespace GALDALIA.FenraRen.Plugin.Model
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class businessBodyInputFyxm
    {

        private businessBodyInputFyxmGroup[] groupField;

        private string countField;

        [System.Xml.Serialization.XmlElementAttribute("group", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public businessBodyInputFyxmGroup[] group
        {
            get
            {
                return this.groupField;
            }
            set
            {
                this.groupField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string count
        {
            get
            {
                return this.countField;
            }
            set
            {
                this.countField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class businessBodyInputFyxmGroup
    {

        private string fphxzField;

        private string spmcField;

        private string spsmField;

        private string ggxhField;

        private string dwField;

        private string spslField;

        private string djField;

        private string jeField;

        private string kcjeField;

        private string slField;

        private string seField;

        private string hsbzField;

        private string spbmField;

        private string zxbmField;

        private string yhzcbsField;

        private string slbsField;

        private string zzstsglField;

        private string xhField;

        [System.Xml.Serialization.XmlElementAttribute("fphxz", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LineNature
        {
            get
            {
                return this.fphxzField;
            }
            set
            {
                this.fphxzField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("spmc", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GoodsName
        {
            get
            {
                return this.spmcField;
            }
            set
            {
                this.spmcField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("spsm", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GoodsTaxCategory
        {
            get
            {
                return this.spsmField;
            }
            set
            {
                this.spsmField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ggxh", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Specification
        {
            get
            {
                return this.ggxhField;
            }
            set
            {
                this.ggxhField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("dw", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Unit
        {
            get
            {
                return this.dwField;
            }
            set
            {
                this.dwField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("spsl", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Quantity
        {
            get
            {
                return this.spslField;
            }
            set
            {
                this.spslField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("dj", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UnitPrice
        {
            get
            {
                return this.djField;
            }
            set
            {
                this.djField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("je", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Amount
        {
            get
            {
                return this.jeField;
            }
            set
            {
                this.jeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("kcje", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DeductibleAmount
        {
            get
            {
                return this.kcjeField;
            }
            set
            {
                this.kcjeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("sl", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TaxRate
        {
            get
            {
                return this.slField;
            }
            set
            {
                this.slField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("se", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TaxAmount
        {
            get
            {
                return this.seField;
            }
            set
            {
                this.seField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("hsbz", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TaxIncludedFlag
        {
            get
            {
                return this.hsbzField;
            }
            set
            {
                this.hsbzField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("spbm", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GoodsCode
        {
            get
            {
                return this.spbmField;
            }
            set
            {
                this.spbmField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("zxbm", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ShortCode
        {
            get
            {
                return this.zxbmField;
            }
            set
            {
                this.zxbmField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("yhzcbs", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PreferentialPolicyFlag
        {
            get
            {
                return this.yhzcbsField;
            }
            set
            {
                this.yhzcbsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("slbs", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TaxRateFlag
        {
            get
            {
                return this.slbsField;
            }
            set
            {
                this.slbsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("zzstsgl", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string VatManagementFlag
        {
            get
            {
                return this.zzstsglField;
            }
            set
            {
                this.zzstsglField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("xh")]
        public string SerialNo
        {
            get
            {
                return this.xhField;
            }
            set
            {
                this.xhField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class NewDataSet
    {
        private business[] itemsField;

        [System.Xml.Serialization.XmlElementAttribute("business")]
        public business[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
    }

    public class BussinessModel
    {
        public string TaxpayerId { get; set; }

        public string TaxDeviceNo { get; set; }

        public string BillingCode { get; set; }
    }

    public class CResponseResult
    {
        public string Code { get; set; }

        public string Message { get; set; }

        public byte[] Bytes { get; set; }
    }

    public class DocumentModel
    {
        /// <summary>
        /// 发票行性质
        /// </summary>
        public string Code { get; set; }

        public string FPType { get; set; }

        public string Goods { get; set; }

        public string ModelNumber { get; set; }

        public string Unit { get; set; }

        public string Count { get; set; }

        public string Price { get; set; }

        public string Content { get; set; }
    }

    public class FPModel
    {
        public string deviceType { get; set; }

        /// <summary>
        /// 税务机关代码
        /// </summary>
        public string organizationCode { get; set; }

        /// <summary>
        /// 授权流水号
        /// </summary>
        public string serialNo { get; set; }

        /// <summary>
        /// 发票种类代码 01：增值税专用发票 04：增值税普通发票 10：增值税电子普通发票
        /// </summary>
        public string invoiceTypeCode { get; set; }

        /// <summary>
        /// 销货方纳税人登记号
        /// </summary>
        public string sellerTaxNo { get; set; }

        /// <summary>
        /// 发票终端代码
        /// </summary>
        public string invoiceTerminalCode { get; set; }

        /// <summary>
        /// 发票专用章，Y表示打印发票专用章，N表示不打印发票专用章
        /// </summary>
        public string invoiceSpecialMark { get; set; }

        /// <summary>
        /// 购货方纳税人登记号
        /// </summary>
        public string buyerTaxNo { get; set; }

        /// <summary>
        /// 购货方名称
        /// </summary>
        public string buyerName { get; set; }

        /// <summary>
        /// 地址购货方地址、电话
        /// </summary>
        public string buyerAddressPhone { get; set; }

        /// <summary>
        /// 购货方开户行及账号
        /// </summary>
        public string buyerBankAccount { get; set; }

        /// <summary>
        /// 开票人
        /// </summary>
        public string drawer { get; set; }

        /// <summary>
        /// 复核人
        /// </summary>
        public string checker { get; set; }

        /// <summary>
        /// 收款人
        /// </summary>
        public string payee { get; set; }

        /// <summary>
        /// 发票类型标志：0：正票  1：红票
        /// </summary>
        public string invoiceType { get; set; }

        /// <summary>
        /// 发票清单标志：发票有清单不为0 没清单重0
        /// </summary>
        public string invoiceListMark { get; set; }

        /// <summary>
        /// 原发票代码 发票类型标志为红票时，原发票代码不能为空
        /// </summary>
        public string originalInvoiceCode { get; set; }

        /// <summary>
        /// 原发票号码 发票类型标志为红票时，原发票号码能为空
        /// </summary>
        public string originalInvoiceNo { get; set; }

        /// <summary>
        /// 征税方式注：普通发票必须传入正确的征税方式,发票种类为增值税专用时，此项不作考虑。
        /// </summary>
        public string taxationMode { get; set; }

        public double invoiceTotalPrice { get; set; }

        public double invoiceTotalTax { get; set; }

        public double invoiceTotalPriceTax { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string remarks { get; set; }

        /// <summary>
        /// 发票详细
        /// </summary>
        public List<InvoiceDetails> invoiceDetailsList { get; set; }
    }

    /// <summary>
    /// 发票详细
    /// </summary>
    public class InvoiceDetails
    {
        /// <summary>
        /// 商品行号
        /// </summary>
        public string goodsLineNo { get; set; }

        /// <summary>
        /// 1：正常行 2：折扣行3：被折扣行
        /// </summary>
        public string goodsLineNature { get; set; }

        /// <summary>
        /// 商品编码
        /// </summary>
        public string goodsCode { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string goodsName { get; set; }

        /// <summary>
        /// 商品规格型号
        /// </summary>
        public string goodsSpecification { get; set; }

        /// <summary>
        /// 商品数量
        /// </summary>
        public double goodsQuantity { get; set; }

        /// <summary>
        /// 商品单价
        /// </summary>
        public double goodsPrice { get; set; }

        /// <summary>
        /// 商品金额
        /// </summary>
        public double goodsTotalPrice { get; set; }

        /// <summary>
        /// 商品税额
        /// </summary>
        public double goodsTotalTax { get; set; }

        /// <summary>
        /// 商品税率
        /// </summary>
        public double goodsTaxRate { get; set; }

        public string priceTaxMark { get; set; }

        public string preferentialMark { get; set; }
    }

    public class FPXXModel
    {
        public HeadMessage HeadMessage { get; set; }

        public List<DocumentModel> DocumentModels { get; set; }

        /// <summary>
        /// 发票类型
        /// </summary>
        public string InoviceType { get; set; }

        public string Memo { get; set; }
    }

    public class HeadMessage
    {
        public string number { get; set; }

        public string name { get; set; }

        public string nsrsbh { get; set; }

        public string address { get; set; }

        public string accountNumber { get; set; }

        public DateTime? UpTime { get; set; }

        /// <summary>
        /// 发票唯一的Code
        /// </summary>
        public string uniqueCode { get; set; }
    }

    public class HXFPModel
    {
        public string VoidedBy { get; set; }

        public string Payee { get; set; }

        public string Drawer { get; set; }

        public string CheckCode { get; set; }

        public string Reviewer { get; set; }

        public string OriginalInvoiceNo { get; set; }

        public string OriginalInvoiceCode { get; set; }

        public string SellerBankAccount { get; set; }

        public string SellerAddressPhone { get; set; }

        public string Remarks { get; set; }

        /// <summary>
        /// 作废日期
        /// </summary>
        public string VoidDate { get; set; }

        public string SellerTaxNo { get; set; }

        public string SellerName { get; set; }

        public string IssueDate { get; set; }

        public double TotalWithTax { get; set; }

        public double TotalAmount { get; set; }

        public double HJSE { get; set; }

        public string BuyerTaxNo { get; set; }

        public string BuyerName { get; set; }

        /// <summary>
        /// 发票数据：发票有效，发票作废；红字发票类型：红字发票信息确认单
        /// </summary>
        public string InvoiceStatus { get; set; }

        /// <summary>
        /// 发票类型
        /// </summary>
        public string InvoiceKind { get; set; }

        public string InvoiceNo { get; set; }

        public string InvoiceCode { get; set; }

        public string BuyerBankAccount { get; set; }

        public string BuyerAddressPhone { get; set; }

        public List<InvoiceLineItem> MX_LIST { get; set; }
    }

    public class InvoiceLineItem
    {
        public double TaxRate { get; set; }

        public string Quantity { get; set; }

        public double TaxAmount { get; set; }

        public double Amount { get; set; }

        public string UnitPrice { get; set; }

        public string GoodsName { get; set; }

        public string Unit { get; set; }

        public string Specification { get; set; }
    }

    public class ReturnData
    {
        public byte BusinessTypeCode { get; set; }
        public string InvoiceTypeCode { get; set; }
        public string InvoiceCode { get; set; }
        public string InvoiceNo { get; set; }
        public string IssueDate { get; set; }
        public double TotalAmount { get; set; }
        public string TaxControlCode { get; set; }
        public string CheckCode { get; set; }
        public string returncode { get; set; }
        public string returnmsg { get; set; }
    }
    public class ElectronicReturnInfo
    {
        public ReturnData data { get; set; }

        public string result { get; set; }
        public string StatusCode { get; set; }
    }
    public class JkData
    {
        public string createtime { get; set; }
        public string InterfaceType { get; set; }
        public string InterfaceCode { get; set; }
        public string InvoiceId { get; set; }
        public string RequestFlag { get; set; }
        public string InterfaceId { get; set; }
        public string TaxpayerId { get; set; }

        public string PrintTemplateCode { get; set; }
        public string returncode { get; set; }
        public string returnmsg { get; set; }
        public string InvoiceCode { get; set; }
        public string InvoiceNo { get; set; }
        public string body { get; set; }
        public int RemainingTaskCount { get; set; }

        public List<TaskInfo> tasks { get; set; }
        public JkData()
        {
            tasks = new List<TaskInfo>();
        }
        public static JkData parse(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);

            JkData data = new JkData();
            data.createtime = XmlUtil.getNodeText(doc, "/ROOT/CREATETIME");
            data.InterfaceId = XmlUtil.getNodeText(doc, "/ROOT/JKID");
            data.TaxpayerId = XmlUtil.getNodeText(doc, "/ROOT/NSSBH");
            data.PrintTemplateCode = XmlUtil.getNodeText(doc, "/ROOT/DYDBM");

            data.InterfaceCode = XmlUtil.getNodeText(doc, "/ROOT/JKBM");
            data.InvoiceId = XmlUtil.getNodeText(doc, "/ROOT/FPID");
            data.InterfaceType = XmlUtil.getNodeText(doc, "/ROOT/JKLX");
            data.InvoiceCode = XmlUtil.getNodeText(doc, "/ROOT/FPDM");
            data.InvoiceNo = XmlUtil.getNodeText(doc, "/ROOT/FPHM");

            data.RequestFlag = XmlUtil.getNodeText(doc, "/ROOT/QQBS");
            data.body = XmlUtil.getNodeText(doc, "/ROOT/BODY");

            string strSyrwgs = XmlUtil.getNodeText(doc, "/ROOT/SYRWGS");
            int tmpInt = 0;
            if (int.TryParse(strSyrwgs, out tmpInt))
            {
                data.RemainingTaskCount = tmpInt;
            }

            XmlNodeList list = doc.SelectNodes("/ROOT/TASKS/TASK");
            for (int i = 0; i < list.Count; i++)
            {
                TaskInfo task = new TaskInfo();
                task.jkbm = XmlUtil.getNodeText(list[i], "JKBM");
                task.zt = XmlUtil.getNodeText(list[i], "ZT");
                task.sfdqrw = XmlUtil.getNodeText(list[i], "SFDQRW");
                if (task.sfdqrw == "1")
                {
                    task.body = data.body;
                }

                data.tasks.Add(task);
            }

            return data;
        }


        /// <summary>
        /// 获取购买方发票信息
        /// </summary>
        public static HeadMessage GetHeadMessage(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            return new HeadMessage()
            {
                nsrsbh = XmlUtil.getNodeText(doc, "//body/input/ghdwsbh"),
                name = XmlUtil.getNodeText(doc, "//body/input/ghdwmc"),
                address = XmlUtil.getNodeText(doc, "//body/input/ghdwdzdh"),
                accountNumber = XmlUtil.getNodeText(doc, "//body/input/ghdwyhzh"),
            };
        }
        /// <summary>
        /// 获取输入节点信息
        /// </summary>
        /// <param name="name">input下的节点名称</param>
        public static string GetString(string xml, string name)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            return XmlUtil.getNodeText(doc, $"//body/input/{name}");
        }

        /// <param name="xml">
        ///  <businessBody inputLength="372352">
        ///    <input>
        ///      <business id="kphzxxb" idLength="8">
        ///      </business>
        ///    </input>
        ///    <output>
        ///    </output>
        ///  </businessBody>
        /// </param>
        public static List<DocumentModel> GetDocumentModels(string xml)
        {
            var doc = XDocument.Parse(xml);
            var groups = doc.Descendants("group").ToList();
            var documentModels = new List<DocumentModel>();

            groups.ForEach(o =>
            {
                documentModels.Add(new DocumentModel
                {
                    Goods = (string)o.Element("spmc"),
                    ModelNumber = (string)o.Element("ggxh"),
                    Unit = (string)o.Element("dw"),
                    Count = (string)o.Element("spsl"),
                    Price = (string)o.Element("dj"),
                });
            });

            return documentModels;
        }

        /// <summary>
        /// The header values are escaped, and a CDATA end marker in the body is split across two
        /// sections, so the receiver reads back the same text.
        /// </summary>
        public static string toXml(JkData data)
        {
            StringBuilder sbXml = new StringBuilder();
            sbXml.AppendLine("<?xml version=\"1.0\" encoding=\"gbk\"?>");
            sbXml.AppendLine("<ROOT>");
            sbXml.Append("<CREATETIME>").Append(SecurityElement.Escape(data.createtime)).AppendLine("</CREATETIME>");
            sbXml.Append("<JKLX>").Append(SecurityElement.Escape(data.InterfaceType)).AppendLine("</JKLX>");
            sbXml.Append("<JKBM>").Append(SecurityElement.Escape(data.InterfaceCode)).AppendLine("</JKBM>");
            sbXml.Append("<QQBS>").Append(SecurityElement.Escape(data.RequestFlag)).AppendLine("</QQBS>");

            sbXml.Append("<JKID>").Append(SecurityElement.Escape(data.InterfaceId)).AppendLine("</JKID>");
            sbXml.Append("<FPID>").Append(SecurityElement.Escape(data.InvoiceId)).AppendLine("</FPID>");
            sbXml.Append("<NSSBH>").Append(SecurityElement.Escape(data.TaxpayerId)).AppendLine("</NSSBH>");
            sbXml.Append("<DYDBM>").Append(SecurityElement.Escape(data.PrintTemplateCode)).AppendLine("</DYDBM>");

            sbXml.Append("<RETURNCODE>").Append(SecurityElement.Escape(data.returncode)).AppendLine("</RETURNCODE>");
            sbXml.Append("<RETURNMSG>").Append(SecurityElement.Escape(data.returnmsg)).AppendLine("</RETURNMSG>");

            sbXml.Append("<BODY><![CDATA[").Append(data.body == null ? null : data.body.Replace("]]>", "]]]]><![CDATA[>")).AppendLine("]]></BODY>");
            sbXml.AppendLine("</ROOT>");

            return sbXml.ToString();
        }
    }



    public class OperationDefine
    {
        /// <summary>
        /// 标记此消息已经被压缩
        /// </summary>
        public static byte COMPRESS = 0x80;

        /// <summary>
        /// 执行成功
        /// </summary>
        public static byte SUCCESS = 0x00;

        /// <summary>
        /// 执行失败
        /// </summary>
        public static byte ERROR = 0x01;

        /// <summary>
        /// 清除对象
        /// </summary>
        public static byte CLEAR = 0x02;

        /// <summary>
        /// 清除队列
        /// </summary>
        public static byte CLEAR_QUEUE = 0x03;


        #region 客户端命令
        /// <summary>
        /// 客户端向服务器请求信息
        /// </summary>
        public static byte CLIENT_REQUEST_SERVER = 0x0B;

        /// <summary>
        /// 创建服务器连接
        /// </summary>
        public static byte CLIENT_CREATE_CONNECT = 0x0C;

        /// <summary>
        /// 数据包密钥
        /// </summary>
        public static byte CLIENT_CONNECT_PASSWORD = 0x0D;

        /// <summary>
        /// 发送心跳包
        /// </summary>
        public static byte CLIENT_ALIVE = 0x0E;

        /// <summary>
        /// 客户端发送数据
        /// </summary>
        public static byte CLIENT_SEND = 0x0F;

        /// <summary>
        /// 客户端接收数据
        /// </summary>
        public static byte CLIENT_RECEIVE = 0x10;

        /// <summary>
        /// 客户端等待接收数据
        /// </summary>
        public static byte CLIENT_RECEIVE_WAIT = 0x11;

        /// <summary>
        /// 客户端读取数据(此命令会在服务器端建立新的队列)
        /// </summary>
        public static byte CLIENT_READ = 0x12;

        /// <summary>
        /// 客户端等待读取数据(此命令会在服务器端建立新的队列)
        /// </summary>
        public static byte CLIENT_READ_WAIT = 0x13;


        /// <summary>
        /// 通知服务端进行合并
        /// </summary>
        public static byte CLIENT_REMOVE = 0x14;

        /// <summary>
        /// 开发人员使用
        /// </summary>
        public static byte CLIENT_INFO = 0x15;

        /// <summary>
        /// 增加侦听器
        /// </summary>
        public static byte CLIENT_LISTEN = 0x16;

        /// <summary>
        /// 客户端删除一个监听(监听不属于队列)
        /// </summary>
        public static byte CLIENT_LISTEN_REMOVE = 0x17;

        /// <summary>
        /// 客户端清除所有通道，但是不会删除通道
        /// </summary>
        public static byte CLIENT_LISTEN_CLEAR = 0x18;

        /// <summary>
        /// 客户端删除通道,但不会删除通道中的数据
        /// </summary>
        public static byte CLIENT_REMOVE_CHANNEL = 0x19;

        /// <summary>
        /// 客户端请求接收等待队列数
        /// </summary>
        public static byte CLIENT_RECEIVEWAITINFO = 0x1F;

        /// <summary>
        /// 客户端请求读取等待队列数
        /// </summary>
        public static byte CLIENT_READWAITINFO = 0x20;

        /// <summary>
        /// 请求监听器中已有的队列的数据数目
        /// </summary>
        public static byte CLIENT_LISTENINFO = 0x21;

        /// <summary>
        /// 请求指定队列的存储数，此存储数指队列中已有多少数据
        /// </summary>
        public static byte CLIENT_QUEUEINFO = 0x22;


        /// <summary>
        /// 通道数据信息
        /// </summary>
        public static byte CLIENT_CHANNELINFO = 0x23;

        #region 以下是直接消息队列
        /// <summary>
        /// 客户端直接发送数据(这样的数据不会在服务器端保存)
        /// </summary>
        public static byte CLIENT_DIRECTSEND = 0x24;

        /// <summary>
        /// 客户端一次性发送数据(这样的数据不会在服务器端保存)
        /// </summary>
        public static byte CLIENT_DIRECTONCESEND = 0x25;

        /// <summary>
        /// 客户端请求直接队列信息
        /// </summary>
        public static byte CLIENT_DIRECTQUEUEINFO = 0x26;
        #endregion

        #region 侦听器特有
        /// <summary>
        /// 客户端侦听模式侦听
        /// </summary>
        public static byte CLIENT_ALONELISTEN = 0x27;
        #endregion
        #endregion

        #region 服务器端命令
        /// <summary>
        /// 服务器向客户端请求信息
        /// </summary>
        public static byte SERVER_REQUEST_INFO = 0x33;

        /// <summary>
        /// 向客户端发送通聊密钥
        /// </summary>
        public static byte SERVER_PRIVATE_KEY = 0x34;

        /// <summary>
        /// 服务器通知密钥创建成功
        /// </summary>
        public static byte SERVER_CONNECT_SUCCESS = 0x35;

        /// <summary>
        /// 结果为空
        /// </summary>
        public static byte SERVER_NONE = 0x36;

        /// <summary>
        /// 服务器向客户端发送数据
        /// </summary>
        public static byte SERVER_DATA = 0x37;

        /// <summary>
        /// 服务器通知客户端继续等待
        /// </summary>
        public static byte SERVER_WAIT = 0x38;

        /// <summary>
        /// 服务器通知客户端已经有数据
        /// </summary>
        public static byte SERVER_NOTIFY = 0x39;

        /// <summary>
        /// 服务器向客户端推送数据
        /// </summary>
        public static byte SERVER_NOTIFYDATA = 0x3A;

        /// <summary>
        /// 服务器向客户端发送消息
        /// </summary>
        public static byte SERVER_INFO = 0x3B;

        /// <summary>
        /// 发送监听的数据
        /// </summary>
        public static byte SERVER_LISTENDATA = 0x3C;

        /// <summary>
        /// 发送直接队列数量
        /// </summary>
        public static byte SERVER_DIRECTQUEUEINFO = 0x3D;

        /// <summary>
        /// 服务器通知客户端,已经断开(用于在客户端产生特殊效果,比如异常,让客户端抛出异常)
        /// </summary>
        public static byte SERVER_DISCONNECT = 0x3E;
        #endregion
    }

    /// <summary>
    /// 查询发票
    /// </summary>
    public class SearchInvoiceModel
    {
        public Data data { get; set; }

        public string result { get; set; }

        public string ret { get; set; }

        public string Message { get; set; }
    }

    public class Data
    {
        /// <summary>
        /// 发票类型编码
        /// </summary>
        public string InvoiceTypeCode { get; set; }

        /// <summary>
        /// 发票代码
        /// </summary>
        public string InvoiceCode { get; set; }

        /// <summary>
        /// 发票号码
        /// </summary>
        public string InvoiceNo { get; set; }
    }

    /// <summary>
    /// 发票任务详细
    /// </summary>
    public class TaskInfo
    {
        public string jkid { get; set; }

        public string jkbm { get; set; }

        /// <summary>
        /// 状态：-1执行失败，1执行完成，2数据已获取
        /// </summary>
        public string zt { get; set; }

        public string sfdqrw { get; set; }

        public string body { get; set; }

        public string returnmsg { get; set; }

        public string returnbody { get; set; }
    }
}
