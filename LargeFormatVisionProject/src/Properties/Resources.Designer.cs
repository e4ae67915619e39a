namespace LargeFormatVisionProject.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LargeFormatVisionProject.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string FrmMain保存模板失败 {
            get {
                return ResourceManager.GetString("FrmMain保存模板失败", resourceCulture);
            }
        }
        
        internal static string FrmMain关闭预览 {
            get {
                return ResourceManager.GetString("FrmMain关闭预览", resourceCulture);
            }
        }
        
        internal static string FrmMain初始化享匹配结果内存失败 {
            get {
                return ResourceManager.GetString("FrmMain初始化享匹配结果内存失败", resourceCulture);
            }
        }
        
        internal static string FrmMain初始化享图片内存失败 {
            get {
                return ResourceManager.GetString("FrmMain初始化享图片内存失败", resourceCulture);
            }
        }
        
        internal static string FrmMain初始化共享参数内存失败 {
            get {
                return ResourceManager.GetString("FrmMain初始化共享参数内存失败", resourceCulture);
            }
        }
        
        internal static string FrmMain加工图档数据出错 {
            get {
                return ResourceManager.GetString("FrmMain加工图档数据出错", resourceCulture);
            }
        }
        
        internal static string FrmMain加载模板图片返回结果失败 {
            get {
                return ResourceManager.GetString("FrmMain加载模板图片返回结果失败", resourceCulture);
            }
        }
        
        internal static string FrmMain匹配失败 {
            get {
                return ResourceManager.GetString("FrmMain匹配失败", resourceCulture);
            }
        }
        
        internal static string FrmMain匹配正在运行中 {
            get {
                return ResourceManager.GetString("FrmMain匹配正在运行中", resourceCulture);
            }
        }
        
        internal static string FrmMain匹配结果返回失败 {
            get {
                return ResourceManager.GetString("FrmMain匹配结果返回失败", resourceCulture);
            }
        }
        
        internal static string FrmMain图像加入文件流结果失败 {
            get {
                return ResourceManager.GetString("FrmMain图像加入文件流结果失败", resourceCulture);
            }
        }
        
        internal static string FrmMain图片尚未完成标定 {
            get {
                return ResourceManager.GetString("FrmMain图片尚未完成标定", resourceCulture);
            }
        }
        
        internal static string FrmMain对话框标题 {
            get {
                return ResourceManager.GetString("FrmMain对话框标题", resourceCulture);
            }
        }
        
        internal static string FrmMain序列化失败 {
            get {
                return ResourceManager.GetString("FrmMain序列化失败", resourceCulture);
            }
        }
        
        internal static string FrmMain拍照失败 {
            get {
                return ResourceManager.GetString("FrmMain拍照失败", resourceCulture);
            }
        }
        
        internal static string FrmMain提取处理轮廓运行失败 {
            get {
                return ResourceManager.GetString("FrmMain提取处理轮廓运行失败", resourceCulture);
            }
        }
        
        internal static string FrmMain提示 {
            get {
                return ResourceManager.GetString("FrmMain提示", resourceCulture);
            }
        }
        
        internal static string FrmMain文件不存在 {
            get {
                return ResourceManager.GetString("FrmMain文件不存在", resourceCulture);
            }
        }
        
        internal static string FrmMain是否清除所有模板 {
            get {
                return ResourceManager.GetString("FrmMain是否清除所有模板", resourceCulture);
            }
        }
        
        internal static string FrmMain最多支持10个特征框 {
            get {
                return ResourceManager.GetString("FrmMain最多支持10个特征框", resourceCulture);
            }
        }
        
        internal static string FrmMain最多支持9个模板 {
            get {
                return ResourceManager.GetString("FrmMain最多支持9个模板", resourceCulture);
            }
        }
        
        internal static string FrmMain未完成标定 {
            get {
                return ResourceManager.GetString("FrmMain未完成标定", resourceCulture);
            }
        }
        
        internal static string FrmMain标定数据有误 {
            get {
                return ResourceManager.GetString("FrmMain标定数据有误", resourceCulture);
            }
        }
        
        internal static string FrmMain模板保存成功 {
            get {
                return ResourceManager.GetString("FrmMain模板保存成功", resourceCulture);
            }
        }
        
        internal static string FrmMain模版创建失败 {
            get {
                return ResourceManager.GetString("FrmMain模版创建失败", resourceCulture);
            }
        }
        
        internal static string FrmMain正在拍照 {
            get {
                return ResourceManager.GetString("FrmMain正在拍照", resourceCulture);
            }
        }
        
        internal static string FrmMain没有模板参数 {
            get {
                return ResourceManager.GetString("FrmMain没有模板参数", resourceCulture);
            }
        }
        
        internal static string FrmMain没有模板无法进行匹配 {
            get {
                return ResourceManager.GetString("FrmMain没有模板无法进行匹配", resourceCulture);
            }
        }
        
        internal static string FrmMain生产模板区域失败 {
            get {
                return ResourceManager.GetString("FrmMain生产模板区域失败", resourceCulture);
            }
        }
        
        internal static string FrmMain等待模板参数返回失败 {
            get {
                return ResourceManager.GetString("FrmMain等待模板参数返回失败", resourceCulture);
            }
        }
        
        internal static string FrmMain自动匹配正在运行中 {
            get {
                return ResourceManager.GetString("FrmMain自动匹配正在运行中", resourceCulture);
            }
        }
        
        internal static string FrmMain读取失败 {
            get {
                return ResourceManager.GetString("FrmMain读取失败", resourceCulture);
            }
        }
        
        internal static string FrmMain读取提边和标定文件失败 {
            get {
                return ResourceManager.GetString("FrmMain读取提边和标定文件失败", resourceCulture);
            }
        }
        
        internal static string FrmMain读取标定数据失败 {
            get {
                return ResourceManager.GetString("FrmMain读取标定数据失败", resourceCulture);
            }
        }
        
        internal static string FrmMain读取模板匹配参数失败 {
            get {
                return ResourceManager.GetString("FrmMain读取模板匹配参数失败", resourceCulture);
            }
        }
        
        internal static string FrmMain轮廓提取失败 {
            get {
                return ResourceManager.GetString("FrmMain轮廓提取失败", resourceCulture);
            }
        }
        
        internal static string FrmMain预览 {
            get {
                return ResourceManager.GetString("FrmMain预览", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap 区域补偿图 {
            get {
                object obj = ResourceManager.GetObject("区域补偿图", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap 区域补偿图片 {
            get {
                object obj = ResourceManager.GetObject("区域补偿图片", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
