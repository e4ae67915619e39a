/*
 * Loads every on-screen text of the vision application from an INI language file and keeps it in
 * public string fields, grouped by window. The file path comes from the constructor. ReadIniFile
 * first runs ReadParameter, which fills the text fields through C_APILib.ReadIni, passing a
 * section, a key, a built-in Chinese text and the path. Only after that does it check whether the
 * file exists; if not, it logs the fact and calls SaveIniFile, which creates the file and writes
 * the current field values back under the same sections and keys. The fields are the only shared
 * state. Adding a text means adding a field, a ReadIni call and a matching WriteIni call, all with
 * the same section and key.
 */
using HalconDotNet;
using System.IO;

namespace LargeFormatVisionProject
{
    /// <summary>
    /// Mutable holder of texts for one language file. Every member is a public field with no lock,
    /// so any code holding the instance can replace a text after loading, and a later ReadIniFile
    /// call overwrites such changes with what the file gives.
    /// </summary>
    public class LanguageConfig
    {
        #region 全局变量

        // 语言配置文件地址
        public string M_StrPath = null;

        #endregion
        /// <summary>
        /// Only stores the path. No file is touched until ReadIniFile or SaveIniFile runs, so until
        /// then every text field is still null.
        /// </summary>
        public LanguageConfig(string StrPath)
        {
            // The path is not checked here. A null, empty or unreachable path only causes trouble
            // once the read or save methods use it.
            this.M_StrPath = StrPath;
        }

        /// <summary>
        /// 读取语言配置文件
        /// </summary>
        /// <returns></returns>
        public bool ReadIniFile()
        {
            // Returns true whenever ReadParameter, the existence check and the logging finish
            // without throwing. The result of SaveIniFile is not looked at, so a missing file that
            // cannot be created still gives true, with the fields holding what ReadParameter
            // assigned.
            try
            {
                // The fields are filled before the existence check. When the file is missing,
                // SaveIniFile therefore writes whatever ReadIni returned for each key, which was
                // called with the built-in Chinese text as its third argument. Swapping these two
                // steps would hand WriteIni the initial null values instead.
                ReadParameter();
                // File.Exists also returns false for a null or empty path, a path the process may
                // not read, and a directory path. All of these take the branch that logs and tries
                // to write a new file.
                if (!File.Exists(M_StrPath))
                {
                    // Logged at Information level, and the method goes on by writing a new file
                    // rather than failing. The message is the path followed by Chinese text
                    // meaning "file does not exist!".
                    Logger.Instance.WriteLog(M_StrPath + "文件不存在！", Logger.LogType.Information, null);
                    // Its boolean result is discarded. If it fails, the fields keep the values
                    // just read and the method still returns true.
                    SaveIniFile();
                }

                return true;
            }
            catch 
            {
                // Only exceptions from ReadParameter, File.Exists or the logger end up here.
                // Fields assigned before the exception keep their new values, and the rest keep
                // their previous ones, which is null on a first call.
                return false;
            }
        }

        #region 读取配置文件函数

        /// <summary>
        /// 读取配置文件参数
        /// </summary>
        private void ReadParameter()
        {

            #region FrmMain

            // The main-window texts all use section FrmMain, and the key is written the same as
            // the field it fills. The third argument is the built-in Chinese text; here it is the
            // window title, meaning "large-format camera".
            FMain_FrmMain = C_APILib.ReadIni("FrmMain", "FMain_FrmMain", "大幅面摄像", M_StrPath);
            // The capture texts: take photo, preview and, on the next lines, close preview.
            // ReturnPre, read further down, is a separate text for going back to preview, so
            // translating one leaves the others untouched.
            FMain_Snap = C_APILib.ReadIni("FrmMain", "FMain_Snap", "拍照", M_StrPath);
            FMain_Preview = C_APILib.ReadIni("FrmMain", "FMain_Preview", "预览", M_StrPath);
            FMain_ClosePre = C_APILib.ReadIni("FrmMain", "FMain_ClosePre", "关闭预览", M_StrPath);
            // The built-in text ends with an ASCII colon, as does labThickness further down, while
            // labels in the other sections mostly end with a full-width colon. The colon is part
            // of the stored text, so a language file must supply its own.
            FMain_Light = C_APILib.ReadIni("FrmMain", "FMain_Light", "亮度:", M_StrPath);
            FMain_MatchSet = C_APILib.ReadIni("FrmMain", "FMain_MatchSet", "匹配设置", M_StrPath);
            // Match and the four template actions: create, load, clear and save template.
            // SaveIniFile writes CreateTemplate before Match, the reverse of this order; lookups
            // go by section and key, so the order only shapes the layout of a newly written file.
            FMain_Match = C_APILib.ReadIni("FrmMain", "FMain_Match", "匹配", M_StrPath);
            FMain_CreateTemplate = C_APILib.ReadIni("FrmMain", "FMain_CreateTemplate", "生成模板", M_StrPath);
            FMain_LoadTemplate = C_APILib.ReadIni("FrmMain", "FMain_LoadTemplate", "载入模板", M_StrPath);
            FMain_ClearTemplate = C_APILib.ReadIni("FrmMain", "FMain_ClearTemplate", "清除模板", M_StrPath);
            FMain_SaveTemplate = C_APILib.ReadIni("FrmMain", "FMain_SaveTemplate", "保存模板", M_StrPath);
            // EdgeSet and GetEdge are the main-window captions for edge settings and edge
            // extraction. The texts of the edge-settings window itself live in section FEdgeSet
            // further down.
            FMain_EdgeSet = C_APILib.ReadIni("FrmMain", "FMain_EdgeSet", "提边设置", M_StrPath);
            FMain_GetEdge = C_APILib.ReadIni("FrmMain", "FMain_GetEdge", "提边", M_StrPath);
            // Calibrate is the main-window caption. The calibration window's own texts are read
            // from section FCal.
            FMain_Calibrate = C_APILib.ReadIni("FrmMain", "FMain_Calibrate", "标定", M_StrPath);
            FMain_labThickness = C_APILib.ReadIni("FrmMain", "FMain_labThickness", "厚度:", M_StrPath);
            // Activate pairs with Deactivation further down (cancel activation), and Select with
            // CancleSelect (cancel selection). The key keeps the spelling CancleSelect, so a
            // language file has to use exactly that key to replace the text.
            FMain_Activate = C_APILib.ReadIni("FrmMain", "FMain_Activate", "激活", M_StrPath);
            FMain_ReturnPre = C_APILib.ReadIni("FrmMain", "FMain_ReturnPre", "返回预览", M_StrPath);
            FMain_CancleSelect = C_APILib.ReadIni("FrmMain", "FMain_CancleSelect", "取消选择", M_StrPath);
            FMain_Select = C_APILib.ReadIni("FrmMain", "FMain_Select", "选择", M_StrPath);
            FMain_Delete = C_APILib.ReadIni("FrmMain", "FMain_Delete", "删除", M_StrPath);
            // Image file and display actions: open image, save image, clear display. FCal and
            // FEdgeSet read their own copies of similar texts under their own keys, so each copy
            // is translated separately.
            FMain_OpenImage = C_APILib.ReadIni("FrmMain", "FMain_OpenImage", "打开图像", M_StrPath);
            FMain_SaveImage = C_APILib.ReadIni("FrmMain", "FMain_SaveImage", "保存图像", M_StrPath);
            FMain_ClearDis = C_APILib.ReadIni("FrmMain", "FMain_ClearDis", "清除显示", M_StrPath);
            // Captions for the template ID and template name. Next and Last carry the built-in
            // texts for "next" and "previous", used to step through templates.
            FMain_ModelID = C_APILib.ReadIni("FrmMain", "FMain_ModelID", "模板ID", M_StrPath);
            FMain_ModelName = C_APILib.ReadIni("FrmMain", "FMain_ModelName", "模板名称", M_StrPath);
            FMain_Next = C_APILib.ReadIni("FrmMain", "FMain_Next", "下一个", M_StrPath);
            FMain_Last = C_APILib.ReadIni("FrmMain", "FMain_Last", "上一个", M_StrPath);
            FMain_Deactivation = C_APILib.ReadIni("FrmMain", "FMain_Deactivation", "取消激活", M_StrPath);
            // The captions for galvanometer correction, vision-library management, template
            // editing, stitching and large-format matching. All but template editing have their
            // own section further down: FMSannerCali, FVisionLib, FMosaic and FLMatch.
            FMain_ScannerCali = C_APILib.ReadIni("FrmMain", "FMain_ScannerCali", "振镜校正", M_StrPath);
            FMain_VisionLib = C_APILib.ReadIni("FrmMain", "FMain_VisionLib", "视觉库管理", M_StrPath);
            FMain_EditTPL = C_APILib.ReadIni("FrmMain", "FMain_EditTPL", "编辑模板", M_StrPath);
            FMain_Mosaic = C_APILib.ReadIni("FrmMain", "FMain_Mosaic", "拼接", M_StrPath);
            FMain_LMatch = C_APILib.ReadIni("FrmMain", "FMain_LMatch", "大幅面匹配", M_StrPath);
            // The camera rotation angle caption, followed by the camera type caption and its four
            // option texts: SLR, industrial camera, dual stitching cameras, and large/small-format
            // cameras.
            FMain_CameraAngle = C_APILib.ReadIni("FrmMain", "FMain_CameraAngle", "相机旋转角度", M_StrPath);
            FMain_CameraType = C_APILib.ReadIni("FrmMain", "FMain_CameraType", "相机类型", M_StrPath);
            FMain_SLR = C_APILib.ReadIni("FrmMain", "FMain_SLR", "单反", M_StrPath);
            FMain_Industrial = C_APILib.ReadIni("FrmMain", "FMain_Industrial", "工业相机", M_StrPath);
            FMain_MosaicCamera = C_APILib.ReadIni("FrmMain", "FMain_MosaicCamera", "双拼接相机", M_StrPath);
            FMain_LMatchCamera = C_APILib.ReadIni("FrmMain", "FMain_LMatchCamera", "大小幅面相机", M_StrPath);
            // Run-mode caption and its two option texts, online and offline.
            FMain_RunMode = C_APILib.ReadIni("FrmMain", "FMain_RunMode", "运行模式", M_StrPath);
            FMain_OnLineMode = C_APILib.ReadIni("FrmMain", "FMain_OnLineMode", "在线模式", M_StrPath);
            FMain_OffLineMode = C_APILib.ReadIni("FrmMain", "FMain_OffLineMode", "离线模式", M_StrPath);
            // MatchOffSet means "compensation settings" and MulWideSet means "over-format
            // settings". The window opened by the latter reads its texts from section FMulWideS.
            FMain_MatchOffSet = C_APILib.ReadIni("FrmMain", "FMain_MatchOffSet", "补偿设置", M_StrPath);
            FMain_MulWideSet = C_APILib.ReadIni("FrmMain", "FMain_MulWideSet", "超幅面设置", M_StrPath);
            // Vision configuration caption, then the crop switch ("enable image cropping") and the
            // crop-height label.
            FMain_VisionSet = C_APILib.ReadIni("FrmMain", "FMain_VisionSet", "视觉配置", M_StrPath);
            FMain_IsCutImg = C_APILib.ReadIni("FrmMain", "FMain_IsCutImg", "启用裁图", M_StrPath);
            FMain_CutImgHeight = C_APILib.ReadIni("FrmMain", "FMain_CutImgHeight", "裁图高度", M_StrPath);
            // Direction caption for the dual stitching cameras, ending in a full-width colon, and
            // its two options: short-edge stitching and long-edge stitching.
            FMain_MosCamDirection = C_APILib.ReadIni("FrmMain", "FMain_MosCamDirection", "双拼接相机方向：", M_StrPath);
            FMain_ShortCamMos = C_APILib.ReadIni("FrmMain", "FMain_ShortCamMos", "短边拼接", M_StrPath);
            FMain_LongCamMos = C_APILib.ReadIni("FrmMain", "FMain_LongCamMos", "长边拼接", M_StrPath);
            // From here on the FrmMain keys hold message texts rather than captions. The counts
            // named in these two texts (2 feature boxes for left/right or angle matching, 3 for
            // left/right plus angle) are only words; this class checks no such count.
            FMain_RLTwoFeature = C_APILib.ReadIni("FrmMain", "FMain_RLTwoFeature", "区分左右匹配或角度匹配至少需要2个特征框", M_StrPath);
            FMain_RLAThreeFeature = C_APILib.ReadIni("FrmMain", "FMain_RLAThreeFeature", "区分左右角度匹配至少需要3个特征框", M_StrPath);
            // The built-in text says that saving the image into the file stream failed, usually
            // because of memory overflow. The next texts report template creation failure and a
            // fault of the vision dongle.
            FMain_AddStreamImgFailed = C_APILib.ReadIni("FrmMain", "FMain_AddStreamImgFailed", "加入文件流图像保存失败，一般是内存溢出导致", M_StrPath);
            FMain_CreateModelFailed = C_APILib.ReadIni("FrmMain", "FMain_CreateModelFailed", "生成模板失败", M_StrPath);
            FMain_VisionDogException = C_APILib.ReadIni("FrmMain", "FMain_VisionDogException", "视觉加密狗异常！请检查！", M_StrPath);
            // The built-in texts report failed template saving and faulty calibration data asking
            // for recalibration.
            FMain_SaveTemErr = C_APILib.ReadIni("FrmMain", "FMain_SaveTemErr", "保存模板失败!", M_StrPath);
            FMain_CalDataErr = C_APILib.ReadIni("FrmMain", "FMain_CalDataErr", "标定数据有误，请重新标定", M_StrPath);
            // Three separate texts for failing to set up shared memory: for parameters, for match
            // results and for images. Each has its own key, so a language file can word them
            // differently.
            FMain_ShareParmMemErr = C_APILib.ReadIni("FrmMain", "FMain_ShareParmMemErr", "初始化共享参数内存失败!", M_StrPath);
            FMain_ShareMatchResMemErr = C_APILib.ReadIni("FrmMain", "FMain_ShareMatchResMemErr", "初始化共享匹配结果内存失败!", M_StrPath);
            FMain_ShareImageMemErr = C_APILib.ReadIni("FrmMain", "FMain_ShareImageMemErr", "初始化享图片内存失败!", M_StrPath);
            // The built-in texts report failures while waiting for returned template parameters,
            // reading calibration data, reading template matching parameters, and a generic read
            // failure.
            FMain_ReturnTemParmErr = C_APILib.ReadIni("FrmMain", "FMain_ReturnTemParmErr", "等待模板参数返回失败", M_StrPath);
            FMain_ReadCalDataErr = C_APILib.ReadIni("FrmMain", "FMain_ReadCalDataErr", "读取标定数据失败！", M_StrPath);
            FMain_ReadTemParamErr = C_APILib.ReadIni("FrmMain", "FMain_ReadTemParamErr", "读取模板匹配参数失败", M_StrPath);
            FMain_ReadErr = C_APILib.ReadIni("FrmMain", "FMain_ReadErr", "读取失败!", M_StrPath);
            // The built-in text reports that the edge and calibration files could not be read and
            // asks the user to check that the parameter file exists and is current. The key keeps
            // the spelling ReadEgdeParamErr.
            FMain_ReadEgdeParamErr = C_APILib.ReadIni("FrmMain", "FMain_ReadEgdeParamErr", "读取提边和标定文件失败，请确认参数文件是否存在或最新版本!", M_StrPath);
            // The built-in text is literally "dialog title". ProcessDataErr, next, reports faulty
            // processing-drawing data and asks the user to pick the drawing again.
            FMain_DialogTitle = C_APILib.ReadIni("FrmMain", "FMain_DialogTitle", "对话框标题", M_StrPath);
            FMain_ProcessDataErr = C_APILib.ReadIni("FrmMain", "FMain_ProcessDataErr", "加工图档数据出错，请重新选择加工图档", M_StrPath);
            // The built-in texts report failures in loading the template image result, in contour
            // extraction, and saving attempted without template parameters.
            FMain_ReturnTemImageErr = C_APILib.ReadIni("FrmMain", "FMain_ReturnTemImageErr", "加载模板图片返回结果失败", M_StrPath);
            FMain_EdgeErr = C_APILib.ReadIni("FrmMain", "FMain_EdgeErr", "轮廓提取失败!", M_StrPath);
            FMain_NoTemParam = C_APILib.ReadIni("FrmMain", "FMain_NoTemParam", "没有模板参数，无法保存", M_StrPath);
            // This key has a double underscore, FMain__NoTem, and so does its field. The text says
            // that without a template no matching can run.
            FMain__NoTem = C_APILib.ReadIni("FrmMain", "FMain__NoTem", "没有模板，无法进行匹配", M_StrPath);
            // SaveTemRig holds the success message "template saved successfully". The failure
            // texts that follow cover template creation, taking photos without a camera, returning
            // match results and matching itself.
            FMain_SaveTemRig = C_APILib.ReadIni("FrmMain", "FMain_SaveTemRig", "模板保存成功", M_StrPath);
            FMain_GenTemErr = C_APILib.ReadIni("FrmMain", "FMain_GenTemErr", "模板创建失败，请重新框选模板区域或调整模板参数!", M_StrPath);
            FMain_SnapErr = C_APILib.ReadIni("FrmMain", "FMain_SnapErr", "拍照失败！请确认是否连接相机", M_StrPath);
            FMain_ReturnMatchResErr = C_APILib.ReadIni("FrmMain", "FMain_ReturnMatchResErr", "匹配结果返回失败!", M_StrPath);
            FMain_MatchErr = C_APILib.ReadIni("FrmMain", "FMain_MatchErr", "匹配失败，请重新注册模板", M_StrPath);
            // Busy notice shown while matching runs. Snapping and GettingEdge further down are the
            // matching busy notices for taking photos and extracting edges.
            FMain_MatchRuning = C_APILib.ReadIni("FrmMain", "FMain_MatchRuning", "正在匹配，请等待", M_StrPath);
            // The built-in texts report that the template region could not be produced, ask
            // whether all templates should be cleared, and report that the contour-extraction run
            // failed.
            FMain_GenTemRegionErr = C_APILib.ReadIni("FrmMain", "FMain_GenTemRegionErr", "生产模板区域失败", M_StrPath);
            FMain_IsClearAllTem = C_APILib.ReadIni("FrmMain", "FMain_IsClearAllTem", "是否清除所有模板", M_StrPath);
            FMain_RunEdgeErr = C_APILib.ReadIni("FrmMain", "FMain_RunEdgeErr", "提取处理轮廓运行失败!", M_StrPath);
            // Its built-in text, "tip", is also the built-in text of FMsg_FrmInfo. They are
            // separate keys, so a language file has to translate both.
            FMain_Tip = C_APILib.ReadIni("FrmMain", "FMain_Tip", "提示", M_StrPath);
            // The built-in text says the image is not yet calibrated, so edges cannot be
            // extracted. NoFinishCalib, two keys on, instead asks whether to continue without
            // finished calibration.
            FMain_NoCalibrate = C_APILib.ReadIni("FrmMain", "FMain_NoCalibrate", "图片尚未完成标定，无法提边。请等待", M_StrPath);
            FMain_ImageAddFileErr = C_APILib.ReadIni("FrmMain", "FMain_ImageAddFileErr", "图像加入文件流结果失败", M_StrPath);
            FMain_NoFinishCalib = C_APILib.ReadIni("FrmMain", "FMain_NoFinishCalib", "未完成标定，请确认是否继续", M_StrPath);
            // The built-in texts are "file does not exist!", the same wording ReadIniFile logs for
            // a missing language file, and "serialization failed". The log message does not use
            // this field.
            FMain_NoFile = C_APILib.ReadIni("FrmMain", "FMain_NoFile", "文件不存在！", M_StrPath);
            FMain_SeriealErr = C_APILib.ReadIni("FrmMain", "FMain_SeriealErr", "序列化失败", M_StrPath);
            FMain_Snapping = C_APILib.ReadIni("FrmMain", "FMain_Snapping", "正在拍照，请等待", M_StrPath);
            // Notice that automatic matching is already running.
            FMain_AutoMatching = C_APILib.ReadIni("FrmMain", "FMain_AutoMatching", "自动匹配正在运行中", M_StrPath);
            // Limit messages: at most 10 feature boxes, at most 9 templates, and, further down,
            // more than 30 templates. The numbers exist only in these texts, so if a limit changes
            // elsewhere, these built-in texts and any language files need editing too.
            FMain_TenTemRegions = C_APILib.ReadIni("FrmMain", "FMain_TenTemRegions", "最多支持10个特征框，请重新选择特征框", M_StrPath);
            FMain_NineTems = C_APILib.ReadIni("FrmMain", "FMain_NineTems", "最多支持9个模板", M_StrPath);
            // Message for a failed language-config read. It is itself read from this file, so when
            // loading fails it holds whatever the last successful ReadParameter pass assigned, or
            // null.
            FMain_ReadLangConfigFailed = C_APILib.ReadIni("FrmMain", "FMain_ReadLangConfigFailed", "读取语言配置失败！", M_StrPath);
            // Two texts, one per helper executable, saying the program could not be started and
            // the path should be checked. FMatchSet_MemoryReceiveFailed repeats the first under
            // another section, and changing one does not change the other.
            FMain_MemoryReceiveFailed = C_APILib.ReadIni("FrmMain", "FMain_MemoryReceiveFailed", "无法打开YMMemoryReceive.exe程序，请检查路径是否正确！", M_StrPath);
            FMain_MemoryReceiveLFailed = C_APILib.ReadIni("FrmMain", "FMain_MemoryReceiveLFailed", "无法打开YMMemoryReceiveL.exe程序，请检查路径是否正确！", M_StrPath);
            // The built-in texts report a camera photo timeout and ask the user to check the
            // wiring, then a vision licence fault and a possibly expired authorisation.
            FMain_TakePicOverTime = C_APILib.ReadIni("FrmMain", "FMain_TakePicOverTime", "相机拍照超时！请检查相机接线是否正确！", M_StrPath);
            FMain_GettingEdge = C_APILib.ReadIni("FrmMain", "FMain_GettingEdge", "正在提边，请等待", M_StrPath);
            FMain_VisionLicErr = C_APILib.ReadIni("FrmMain", "FMain_VisionLicErr", "大幅面摄像许可异常，请检查许可授权是否到期！", M_StrPath);
            // Texts about template counts and editing. The built-in text of GetModelSuccess warns
            // that after editing, the generate-template action has to be run again.
            FMain_GT30Model = C_APILib.ReadIni("FrmMain", "FMain_GT30Model", "模板数大于30个", M_StrPath);
            FMain_SelectModelEdit = C_APILib.ReadIni("FrmMain", "FMain_SelectModelEdit", "请选择其中一个模板进行修改！", M_StrPath);
            FMain_GetModelSuccess = C_APILib.ReadIni("FrmMain", "FMain_GetModelSuccess", "获取模板数据成功。重新编辑模板后一定要点击生成模板，否则出错！", M_StrPath);

            #endregion //FrmMain

            #region FMatchSet
            // Match-settings window texts, all in section FMatchSet. The title's built-in text,
            // "match settings", is the same as FMain_MatchSet but sits under a separate key.
            FMatchSet_FrmMatchSetting = C_APILib.ReadIni("FMatchSet", "FMatchSet_FrmMatchSetting", "匹配设置", M_StrPath);
            FMatchSet_labModName = C_APILib.ReadIni("FMatchSet", "FMatchSet_labModName", "模板名称：", M_StrPath);
            // Group caption for the match mode and its four option texts: normal,
            // left/right-distinguishing, angle, and left/right with angle. The option order here
            // is the order the keys are read and written, not something the window is bound to.
            FMatchSet_MatchMode = C_APILib.ReadIni("FMatchSet", "FMatchSet_MatchMode", "匹配方式", M_StrPath);
            FMatchSet_GeneralMatch = C_APILib.ReadIni("FMatchSet", "FMatchSet_GeneralMatch", "普通匹配", M_StrPath);
            FMatchSet_LRMatch = C_APILib.ReadIni("FMatchSet", "FMatchSet_LRMatch", "区分左右匹配", M_StrPath);
            FMatchSet_AngleMatch = C_APILib.ReadIni("FMatchSet", "FMatchSet_AngleMatch", "角度匹配", M_StrPath);
            FMatchSet_LRAndAngleMatch = C_APILib.ReadIni("FMatchSet", "FMatchSet_LRAndAngleMatch", "区分左右角度", M_StrPath);
            // Image-processing group caption with two options. The built-in texts mean smoothing
            // and mesh-pattern processing, even though the second key is named DilationPro.
            FMatchSet_ImageProMode = C_APILib.ReadIni("FMatchSet", "FMatchSet_ImageProMode", "图像处理方式", M_StrPath);
            FMatchSet_SmoothPro = C_APILib.ReadIni("FMatchSet", "FMatchSet_SmoothPro", "平滑处理", M_StrPath);
            FMatchSet_DilationPro = C_APILib.ReadIni("FMatchSet", "FMatchSet_DilationPro", "网纹处理", M_StrPath);
            // Labels for smoothness and contrast, each ending with a full-width colon as part of
            // the text.
            FMatchSet_labSmooth = C_APILib.ReadIni("FMatchSet", "FMatchSet_labSmooth", "平滑度：", M_StrPath);
            FMatchSet_labContrast = C_APILib.ReadIni("FMatchSet", "FMatchSet_labContrast", "对比度：", M_StrPath);
            // Group caption "feature template parameters", followed by its labels: fill width,
            // fill height, blur strength, low contrast, high contrast, minimum size and minimum
            // contrast.
            FMatchSet_GroModelParam = C_APILib.ReadIni("FMatchSet", "FMatchSet_GroModelParam", "特征模板参数", M_StrPath);
            FMatchSet_labWidth = C_APILib.ReadIni("FMatchSet", "FMatchSet_labWidth", "填充宽：", M_StrPath);
            FMatchSet_labHeight = C_APILib.ReadIni("FMatchSet", "FMatchSet_labHeight", "填充高：", M_StrPath);
            FMatchSet_labAmbiguity = C_APILib.ReadIni("FMatchSet", "FMatchSet_labAmbiguity", "模糊强度：", M_StrPath);
            FMatchSet_labLowCon = C_APILib.ReadIni("FMatchSet", "FMatchSet_labLowCon", "低对比度：", M_StrPath);
            FMatchSet_labHighCon = C_APILib.ReadIni("FMatchSet", "FMatchSet_labHighCon", "高对比度：", M_StrPath);
            FMatchSet_labMinL = C_APILib.ReadIni("FMatchSet", "FMatchSet_labMinL", "最小尺寸：", M_StrPath);
            FMatchSet_labMinCon = C_APILib.ReadIni("FMatchSet", "FMatchSet_labMinCon", "最小对比度：", M_StrPath);
            // Group caption "match parameters", followed by the labels for similarity, match angle
            // and speed. The speed label is keyed labGreediness.
            FMatchSet_GroMatchParam = C_APILib.ReadIni("FMatchSet", "FMatchSet_GroMatchParam", "匹配参数", M_StrPath);
            FMatchSet_labScore = C_APILib.ReadIni("FMatchSet", "FMatchSet_labScore", "相似度：", M_StrPath);
            FMatchSet_labAngle = C_APILib.ReadIni("FMatchSet", "FMatchSet_labAngle", "匹配角度：", M_StrPath);
            FMatchSet_labGreediness = C_APILib.ReadIni("FMatchSet", "FMatchSet_labGreediness", "速度：", M_StrPath);
            // Action texts: process image, match, clear results. Then the template ID label, keyed
            // labModID, separate from labModName above.
            FMatchSet_ImagePro = C_APILib.ReadIni("FMatchSet", "FMatchSet_ImagePro", "处理图像", M_StrPath);
            FMatchSet_Match = C_APILib.ReadIni("FMatchSet", "FMatchSet_Match", "匹配", M_StrPath);
            FMatchSet_ClearResult = C_APILib.ReadIni("FMatchSet", "FMatchSet_ClearResult", "清除结果", M_StrPath);
            FMatchSet_labModID = C_APILib.ReadIni("FMatchSet", "FMatchSet_labModID", "模板ID：", M_StrPath);
            // Match-type caption and its three options: shape matching, cross-correlation matching
            // and processing both.
            FMatchSet_MatchType = C_APILib.ReadIni("FMatchSet", "FMatchSet_MatchType", "匹配类型", M_StrPath);
            FMatchSet_ShapeMatch = C_APILib.ReadIni("FMatchSet", "FMatchSet_ShapeMatch", "形状匹配", M_StrPath);
            FMatchSet_NCCMatch = C_APILib.ReadIni("FMatchSet", "FMatchSet_NCCMatch", "互相关匹配", M_StrPath);
            FMatchSet_BothProcess = C_APILib.ReadIni("FMatchSet", "FMatchSet_BothProcess", "同时处理", M_StrPath);
            // Label meaning "cut-piece count", followed by the refresh button text.
            FMatchSet_labMatchNums = C_APILib.ReadIni("FMatchSet", "FMatchSet_labMatchNums", "裁片数量：", M_StrPath);
            FMatchSet_Refresh = C_APILib.ReadIni("FMatchSet", "FMatchSet_Refresh", "刷新", M_StrPath);
            // Secondary-matching group caption and its texts: match region, interval matching (a
            // label with a colon) and secondary positioning.
            FMatchSet_SecMSetting = C_APILib.ReadIni("FMatchSet", "FMatchSet_SecMSetting", "二次匹配设置", M_StrPath);
            FMatchSet_MatchRegion = C_APILib.ReadIni("FMatchSet", "FMatchSet_MatchRegion", "匹配区域", M_StrPath);
            FMatchSet_IntervalNum = C_APILib.ReadIni("FMatchSet", "FMatchSet_IntervalNum", "间隔匹配：", M_StrPath);
            FMatchSet_SecLocation = C_APILib.ReadIni("FMatchSet", "FMatchSet_SecLocation", "二次定位", M_StrPath);
            // Route-search group caption, the switch for fetching automatically when there is no
            // result, and the template-position label.
            FMatchSet_RouteMatchSet = C_APILib.ReadIni("FMatchSet", "FMatchSet_RouteMatchSet", "路线搜索设置", M_StrPath);
            FMatchSet_RouAutoRes = C_APILib.ReadIni("FMatchSet", "FMatchSet_RouAutoRes", "启用无结果自动获取", M_StrPath);
            FMatchSet_RouModelPos = C_APILib.ReadIni("FMatchSet", "FMatchSet_RouModelPos", "模板位置：", M_StrPath);
            // Message texts of the match window start here: an empty image cannot be saved, and a
            // match-count lead-in ending in a full-width colon.
            FMatchSet_EmptyImage = C_APILib.ReadIni("FMatchSet", "FMatchSet_EmptyImage", "图像为空，无法保存", M_StrPath);
            FMatchSet_MatchNum = C_APILib.ReadIni("FMatchSet", "FMatchSet_MatchNum", "匹配个数为：", M_StrPath);
            // The built-in text asks the user to make sure the main window shows an image, or to
            // open one, before matching.
            FMatchSet_NoMatchPic = C_APILib.ReadIni("FMatchSet", "FMatchSet_NoMatchPic", "没有匹配图像，请确保主界面有图像或可打开图像进行匹配", M_StrPath);
            // Failure texts for saving and creating templates, matching, serialization, returning
            // results and deserializing results. Several repeat FrmMain wording under FMatchSet
            // keys.
            FMatchSet_SaveModelFailed = C_APILib.ReadIni("FMatchSet", "FMatchSet_SaveModelFailed", "保存模板失败！", M_StrPath);
            FMatchSet_CreateModelFailed = C_APILib.ReadIni("FMatchSet", "FMatchSet_CreateModelFailed", "模板创建失败，请重新框选模板区域或调整模板参数！", M_StrPath);
            FMatchSet_MatchlFailed = C_APILib.ReadIni("FMatchSet", "FMatchSet_MatchlFailed", "匹配失败，请重新注册模板！", M_StrPath);
            FMatchSet_SerialFailed = C_APILib.ReadIni("FMatchSet", "FMatchSet_SerialFailed", "序列化失败！", M_StrPath);
            FMatchSet_MatchReturnFailed = C_APILib.ReadIni("FMatchSet", "FMatchSet_MatchReturnFailed", "匹配返回结果失败！", M_StrPath);
            FMatchSet_MatchDeserialFailed = C_APILib.ReadIni("FMatchSet", "FMatchSet_MatchDeserialFailed", "匹配结果反序列化失败！", M_StrPath);
            // Busy notice while matching runs, then the same helper-start failure text as
            // FMain_MemoryReceiveFailed, stored under a key of its own.
            FMatchSet_WaitMatching = C_APILib.ReadIni("FMatchSet", "FMatchSet_WaitMatching", "匹配正在运行中，请等待！", M_StrPath);
            FMatchSet_MemoryReceiveFailed = C_APILib.ReadIni("FMatchSet", "FMatchSet_MemoryReceiveFailed", "无法打开YMMemoryReceive.exe程序，请检查路径是否正确！", M_StrPath);
            // The built-in text says the window cannot be left while template creation has failed.
            FMatchSet_ModelFailedNoExit = C_APILib.ReadIni("FMatchSet", "FMatchSet_ModelFailedNoExit", "创建模板失败不可退出", M_StrPath);
            #endregion //FMatchSet

            #region FCal
            // Calibration-window texts in section FCal. The window title means "camera
            // calibration", followed by the photo and image-file action texts.
            FCal_FrmCalibration = C_APILib.ReadIni("FCal", "FCal_FrmCalibration", "相机标定", M_StrPath);
            FCal_CamSnap = C_APILib.ReadIni("FCal", "FCal_CamSnap", "拍照", M_StrPath);
            FCal_OpenImage = C_APILib.ReadIni("FCal", "FCal_OpenImage", "打开图像", M_StrPath);
            FCal_SaveImage = C_APILib.ReadIni("FCal", "FCal_SaveImage", "保存图像", M_StrPath);
            FCal_ClearShow = C_APILib.ReadIni("FCal", "FCal_ClearShow", "清除显示", M_StrPath);
            // Several keys here carry control names rather than meanings. groupBox2 holds "grid
            // data" and groupBox1, read later, holds "grid-line extraction parameters". The
            // numbers in these keys do not follow the read order.
            FCal_groupBox2 = C_APILib.ReadIni("FCal", "FCal_groupBox2", "网格数据", M_StrPath);
            // label7 and label4 hold the X-start and Y-start labels. label11 and label12 hold grid
            // width and height, and label15 and label16 hold grid rows and columns.
            FCal_label7 = C_APILib.ReadIni("FCal", "FCal_label7", "X起点：", M_StrPath);
            FCal_label4 = C_APILib.ReadIni("FCal", "FCal_label4", "Y起点：", M_StrPath);
            FCal_label11 = C_APILib.ReadIni("FCal", "FCal_label11", "网格宽：", M_StrPath);
            FCal_label12 = C_APILib.ReadIni("FCal", "FCal_label12", "网格高：", M_StrPath);
            FCal_label15 = C_APILib.ReadIni("FCal", "FCal_label15", "网格行数：", M_StrPath);
            FCal_label16 = C_APILib.ReadIni("FCal", "FCal_label16", "网格列数：", M_StrPath);
            FCal_groupBox1 = C_APILib.ReadIni("FCal", "FCal_groupBox1", "网格线提取参数", M_StrPath);
            // Grid-line extraction labels: label1 smoothing factor, label2 low threshold, label3
            // high threshold, label6 and label13 the two shortest-line limits, label14 the longest
            // line.
            FCal_label1 = C_APILib.ReadIni("FCal", "FCal_label1", "平滑系数：", M_StrPath);
            FCal_label2 = C_APILib.ReadIni("FCal", "FCal_label2", "低阈值：", M_StrPath);
            FCal_label3 = C_APILib.ReadIni("FCal", "FCal_label3", "高阈值：", M_StrPath);
            FCal_label6 = C_APILib.ReadIni("FCal", "FCal_label6", "最短直线1：", M_StrPath);
            FCal_label13 = C_APILib.ReadIni("FCal", "FCal_label13", "最短直线2：", M_StrPath);
            FCal_label14 = C_APILib.ReadIni("FCal", "FCal_label14", "最长直线：", M_StrPath);
            // Action texts: cut grid, calibrate camera, export calibration file, load calibration
            // file. Then the calibration-step label.
            FCal_CutGrid = C_APILib.ReadIni("FCal", "FCal_CutGrid", "切网格", M_StrPath);
            FCal_CalibrateCam = C_APILib.ReadIni("FCal", "FCal_CalibrateCam", "标定相机", M_StrPath);
            FCal_OutCalibration = C_APILib.ReadIni("FCal", "FCal_OutCalibration", "导出标定文件", M_StrPath);
            FCal_LoadCalibration = C_APILib.ReadIni("FCal", "FCal_LoadCalibration", "载入标定文件", M_StrPath);
            FCal_labelCalStep = C_APILib.ReadIni("FCal", "FCal_labelCalStep", "标定步骤：", M_StrPath);
            // Calibration messages start here: wrong historical parameters for the
            // image-processing type, and initialisation failure.
            FCal_WrongHistoryParam = C_APILib.ReadIni("FCal", "FCal_WrongHistoryParam", "图片处理类型历史参数有误！请重新选择", M_StrPath);
            FCal_InitFailed = C_APILib.ReadIni("FCal", "FCal_InitFailed", "初始化失败", M_StrPath);
            // A confirmation question asking whether to recalibrate because calibration data
            // already exist, then the prompt to take a photo first.
            FCal_ExistCalibrationParam = C_APILib.ReadIni("FCal", "FCal_ExistCalibrationParam", "已存在标定数据，是否重新标定？", M_StrPath);
            FCal_PleaseTakePicture = C_APILib.ReadIni("FCal", "FCal_PleaseTakePicture", "请先拍照！", M_StrPath);
            // The built-in texts report unreadable data (and ask whether a history file exists)
            // and a failed photo. LineEXEFailed then reports that a helper process could not be
            // started.
            FCal_ReadParamFailed = C_APILib.ReadIni("FCal", "FCal_ReadParamFailed", "读取数据有误，请检查是否存在历史数据文件！", M_StrPath);
            FCal_TakePictureFailed = C_APILib.ReadIni("FCal", "FCal_TakePictureFailed", "拍照失败！请确认是否连接相机", M_StrPath);
            FCal_LineEXEFailed = C_APILib.ReadIni("FCal", "FCal_LineEXEFailed", "YMLine.exe进程打开失败！", M_StrPath);
            // Paired failure and success texts for opening and saving images and for loading and
            // saving calibration files. Each outcome has its own key.
            FCal_OpenPictureFailed = C_APILib.ReadIni("FCal", "FCal_OpenPictureFailed", "打开图片失败！", M_StrPath);
            FCal_SavePictureFailed = C_APILib.ReadIni("FCal", "FCal_SavePictureFailed", "保存图片失败！", M_StrPath);
            FCal_LoadCalFileSucceed = C_APILib.ReadIni("FCal", "FCal_LoadCalFileSucceed", "标定文件载入成功！", M_StrPath);
            FCal_LoadCalFileFailed = C_APILib.ReadIni("FCal", "FCal_LoadCalFileFailed", "标定文件载入失败！", M_StrPath);
            FCal_SaveCalFileSucceed = C_APILib.ReadIni("FCal", "FCal_SaveCalFileSucceed", "标定文件保存成功！", M_StrPath);
            FCal_SaveCalFileFailed = C_APILib.ReadIni("FCal", "FCal_SaveCalFileFailed", "标定文件保存失败！", M_StrPath);
            // A confirmation question about starting grid cutting, then the calibration failure
            // and success texts.
            FCal_IsCutGrid = C_APILib.ReadIni("FCal", "FCal_IsCutGrid", "是否开始切割网格？", M_StrPath);
            FCal_CalFailed = C_APILib.ReadIni("FCal", "FCal_CalFailed", "标定失败！", M_StrPath);
            FCal_CalSucceed = C_APILib.ReadIni("FCal", "FCal_CalSucceed", "标定成功！", M_StrPath);
            // Line-type label, ROI drawing text and machine working-area label. SaveIniFile also
            // writes these three last in its FCal block.
            FCal_LineType = C_APILib.ReadIni("FCal", "FCal_LineType", "线类型：", M_StrPath);
            FCal_DrawROI = C_APILib.ReadIni("FCal", "FCal_DrawROI", "绘制ROI区域", M_StrPath);
            FCal_ProcessArea = C_APILib.ReadIni("FCal", "FCal_ProcessArea", "机器加工幅面：", M_StrPath);
            #endregion //FCal

            #region FEdgeSet
            // Edge-settings window texts in section FEdgeSet. The keys carry control names, for
            // example tPageImgProcess for the "image processing" tab.
            FEdgeSet_FrmEdgeSetting = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_FrmEdgeSetting", "提边设置", M_StrPath);
            FEdgeSet_tPageImgProcess = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_tPageImgProcess", "图像处理", M_StrPath);
            // The process-type label and the contour-difference label. The key keeps the spelling
            // labelContourTreshold, and a language file must match it.
            FEdgeSet_labelProcessType = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_labelProcessType", "处理类型：", M_StrPath);
            FEdgeSet_labelContourTreshold = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_labelContourTreshold", "轮廓色差：", M_StrPath);
            // Check-box captions: keep inner contours and keep corners. The corner-setting
            // window's own texts come further down under FrmEdgeSettingA.
            FEdgeSet_cBoxHoldInnerContour = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_cBoxHoldInnerContour", "保留内轮廓", M_StrPath);
            FEdgeSet_cBoxHoldAngle = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_cBoxHoldAngle", "保留边角", M_StrPath);
            // Group caption for contour-extraction settings, with labels for width filter, height
            // filter, contour smoothing and shrink/expand.
            FEdgeSet_groupBoxSetGetEdge = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_groupBoxSetGetEdge", "轮廓提取设置", M_StrPath);
            FEdgeSet_labelWidth = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_labelWidth", "宽度过滤：", M_StrPath);
            FEdgeSet_labelHeight = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_labelHeight", "高度过滤：", M_StrPath);
            FEdgeSet_labelSmooth = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_labelSmooth", "轮廓平滑：", M_StrPath);
            FEdgeSet_labelZoom = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_labelZoom", "内缩外扩：", M_StrPath);
            // The contour-extraction button; its key is btnTiqv. The clear-contour button and
            // three context-menu texts follow: clear display, open picture, save picture.
            FEdgeSet_btnTiqv = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_btnTiqv", "提取轮廓", M_StrPath);
            FEdgeSet_btnClearContour = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_btnClearContour", "清除轮廓", M_StrPath);
            FEdgeSet_ToolStripMenuItemClearShow = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_ToolStripMenuItemClearShow", "清除显示", M_StrPath);
            FEdgeSet_ToolStripMenuItemOpenPic = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_ToolStripMenuItemOpenPic", "打开图片", M_StrPath);
            FEdgeSet_ToolStripMenuItemSavePic = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_ToolStripMenuItemSavePic", "保存图片", M_StrPath);
            // Texts for the preprocessing tab: opening/closing operation, brightness compensation
            // with its region-pick button, region processing with its box-select button, and a
            // draw-finished button.
            FEdgeSet_tPageProcessing = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_tPageProcessing", "图像预处理", M_StrPath);
            FEdgeSet_lblOCoperation = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_lblOCoperation", "开闭运算", M_StrPath);
            FEdgeSet_cBoxScaleImg = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_cBoxScaleImg", "亮度补偿", M_StrPath);
            FEdgeSet_btnDrawScaleImg = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_btnDrawScaleImg", "选取区域", M_StrPath);
            FEdgeSet_cBoxSubRegion = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_cBoxSubRegion", "区域处理", M_StrPath);
            FEdgeSet_btnSubRegion = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_btnSubRegion", "框选区域", M_StrPath);
            FEdgeSet_btnDrawFinish = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_btnDrawFinish", "绘制完成", M_StrPath);
            // Check boxes for gray-value inversion and for keeping open contours, then the
            // extraction-preview button.
            FEdgeSet_cBoxInvert = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_cBoxInvert", "灰度反转", M_StrPath);
            FEdgeSet_cBoxHoldOpenEdge = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_cBoxHoldOpenEdge", "保留不封闭轮廓", M_StrPath);
            FEdgeSet_btnEdgePre = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_btnEdgePre", "提取预览", M_StrPath);
            // Edge-window messages: wrong historical edge data, busy extracting, failed parameter
            // save, and the success and failure of saving a picture.
            FEdgeSet_ReadWrongEdgeParam = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_ReadWrongEdgeParam", "读取提边数据有误，请检查是否存在历史数据文件！", M_StrPath);
            FEdgeSet_WaitGettingEdge = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_WaitGettingEdge", "正在提取轮廓，请等待！", M_StrPath);
            FEdgeSet_SaveParamFailed = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_SaveParamFailed", "参数保存失败！", M_StrPath);
            FEdgeSet_SavePicSucceed = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_SavePicSucceed", "保存图片成功！", M_StrPath);
            FEdgeSet_SavePicFailed = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_SavePicFailed", "保存图片失败！", M_StrPath);
            // Failure texts for contour extraction and its run, then two prompts for an unselected
            // image-processing type and unselected smoothing parameters.
            FEdgeSet_GetEdgeFailed = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_GetEdgeFailed", "轮廓提取失败！", M_StrPath);
            FEdgeSet_GetEdgeRunFailed = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_GetEdgeRunFailed", "提取处理轮廓运行失败！", M_StrPath);
            FEdgeSet_SeclectPicType = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_SeclectPicType", "未选择图片处理类型！请重新选择", M_StrPath);
            FEdgeSet_SeclectSmooth = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_SeclectSmooth", "未选择平滑参数！请重新选择", M_StrPath);
            // A second window, the corner-keeping settings, reads its title and labels from the
            // same FEdgeSet section with an A_ prefix: corner angle, corner points, line angle,
            // fitting gap, fitting points and point factor.
            FEdgeSet_FrmEdgeSettingA = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_FrmEdgeSettingA", "保留边角设置", M_StrPath);
            FEdgeSet_A_MinAngle = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_A_MinAngle", "角点角度：", M_StrPath);
            FEdgeSet_A_PointsBetween = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_A_PointsBetween", "角点点数：", M_StrPath);
            FEdgeSet_A_LineLimitDeg = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_A_LineLimitDeg", "直线角度：", M_StrPath);
            FEdgeSet_A_GapPointNum = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_A_GapPointNum", "拟合间隔：", M_StrPath);
            FEdgeSet_A_FitLinePointNum = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_A_FitLinePointNum", "拟合点数：", M_StrPath);
            FEdgeSet_A_DivNum = C_APILib.ReadIni("FEdgeSet", "FEdgeSet_A_DivNum", "点数系数：", M_StrPath);
            #endregion //FEdgeSet

            #region FModelName
            // The model-name dialog: title "set template name" and its confirm and cancel buttons.
            FModelName_FrmModelName = C_APILib.ReadIni("FModelName", "FModelName_FrmModelName", "设置模板名称", M_StrPath);
            FModelName_YesButton = C_APILib.ReadIni("FModelName", "FModelName_YesButton", "确定", M_StrPath);
            FModelName_CancelButton = C_APILib.ReadIni("FModelName", "FModelName_CancelButton", "取消", M_StrPath);
            #endregion //FModelName

            #region FMsg
            // Shared message-box texts: three titles (information, warning, error) and four
            // buttons (OK, cancel, yes, no). The built-in texts for OK and cancel match
            // FModelName's, but they are separate keys.
            FMsg_FrmInfo = C_APILib.ReadIni("FMsg", "FMsg_FrmInfo", "提示", M_StrPath);
            FMsg_FrmWarn = C_APILib.ReadIni("FMsg", "FMsg_FrmWarn", "警告", M_StrPath);
            FMsg_FrmErr = C_APILib.ReadIni("FMsg", "FMsg_FrmErr", "错误", M_StrPath);
            FMsg_OKButton = C_APILib.ReadIni("FMsg", "FMsg_OKButton", "确定", M_StrPath);
            FMsg_CancelButton = C_APILib.ReadIni("FMsg", "FMsg_CancelButton", "取消", M_StrPath);
            FMsg_YesButton = C_APILib.ReadIni("FMsg", "FMsg_YesButton", "是", M_StrPath);
            FMsg_NoButton = C_APILib.ReadIni("FMsg", "FMsg_NoButton", "否", M_StrPath);
            #endregion //FMsg

            #region FMSannerCali
            // Galvanometer-correction texts. The section name is FMSannerCali while the keys start
            // with FMScannerCali, and both spellings have to match the file exactly.
            FMScannerCali_GridNum = C_APILib.ReadIni("FMSannerCali", "FMScannerCali_GridNum", "网格数量", M_StrPath);
            FMScannerCali_RangeSize = C_APILib.ReadIni("FMSannerCali", "FMScannerCali_RangeSize", "幅面大小", M_StrPath);
            FMScannerCali_RotationAngle = C_APILib.ReadIni("FMSannerCali", "FMScannerCali_RotationAngle", "旋转角度", M_StrPath);
            FMScannerCali_Mirr_X = C_APILib.ReadIni("FMSannerCali", "FMScannerCali_Mirr_X", "X方向镜像", M_StrPath);
            FMScannerCali_Mirr_Y = C_APILib.ReadIni("FMSannerCali", "FMScannerCali_Mirr_Y", "Y方向镜像", M_StrPath);
            // Action texts: create template, get correction data, generate correction data, then
            // the success and failure messages for generating it.
            FMScannerCali_CreateTemp = C_APILib.ReadIni("FMSannerCali", "FMScannerCali_CreateTemp", "创建模板", M_StrPath);
            FMScannerCali_GetCaliData = C_APILib.ReadIni("FMSannerCali", "FMScannerCali_GetCaliData", "获取校正数据", M_StrPath);
            FMScannerCali_GeneratingCaliData = C_APILib.ReadIni("FMSannerCali", "FMScannerCali_GeneratingCaliData", "生成校正数据", M_StrPath);
            FMScannerCali_GenCaliDataSucceed = C_APILib.ReadIni("FMSannerCali", "FMScannerCali_GenCaliDataSucceed", "生成校正数据成功！", M_StrPath);
            FMScannerCali_GenCaliDataFailed = C_APILib.ReadIni("FMSannerCali", "FMScannerCali_GenCaliDataFailed", "生成校正数据失败！", M_StrPath);
            // Two lead-ins ending in a colon, for the number of points expected and the number
            // actually found, then the template-size group caption.
            FMScannerCali_TestNum = C_APILib.ReadIni("FMSannerCali", "FMScannerCali_TestNum", "当前需要检测的数为：", M_StrPath);
            FMScannerCali_AcutalNum = C_APILib.ReadIni("FMSannerCali", "FMScannerCali_AcutalNum", "实际检测到的点数为：", M_StrPath);
            FMScannerCali_ModelLen = C_APILib.ReadIni("FMSannerCali", "FMScannerCali_ModelLen", "模板大小：", M_StrPath);

            //部分标定
            FMScannerCali_PartCali = C_APILib.ReadIni("FMSannerCali", "FMScannerCali_PartCali", "部分标定：", M_StrPath);
            FMScannerCali_StartRow = C_APILib.ReadIni("FMSannerCali", "FMScannerCali_StartRow", "起始行数:：", M_StrPath);
            FMScannerCali_StartCol = C_APILib.ReadIni("FMSannerCali", "FMScannerCali_StartCol", "起始列数:：", M_StrPath);
            FMScannerCali_RowNum = C_APILib.ReadIni("FMSannerCali", "FMScannerCali_RowNum", "行数:：", M_StrPath);
            FMScannerCali_ColNum = C_APILib.ReadIni("FMSannerCali", "FMScannerCali_ColNum", "列数:：", M_StrPath);
            #endregion //FMSannerCali

            #region FVisionLib
            // Vision-library window texts in section FVisionLib. The keys use the shorter FVlib
            // prefix. The title and the local-library-file label come first.
            FVlib_Text = C_APILib.ReadIni("FVisionLib", "FVlib_Text", "视觉库管理", M_StrPath);
            FVlib_lblVlibFile = C_APILib.ReadIni("FVisionLib", "FVlib_lblVlibFile", "本地库文件", M_StrPath);
            // Buttons to import, save, apply and delete a library file, then the save and apply
            // success messages and a delete confirmation question.
            FVlib_btnImportVLib = C_APILib.ReadIni("FVisionLib", "FVlib_btnImportVLib", "导入库文件", M_StrPath);
            FVlib_btnSaveVLib = C_APILib.ReadIni("FVisionLib", "FVlib_btnSaveVLib", "保存库文件", M_StrPath);
            FVlib_btnApply = C_APILib.ReadIni("FVisionLib", "FVlib_btnApply", "应用库文件", M_StrPath);
            FVlib_btnDeleteVLib = C_APILib.ReadIni("FVisionLib", "FVlib_btnDeleteVLib", "删除库文件", M_StrPath);
            FVlib_SaveFileSucceed = C_APILib.ReadIni("FVisionLib", "FVlib_SaveFileSucceed", "视觉库数据保存成功！", M_StrPath);
            FVlib_ApplyFileSucceed = C_APILib.ReadIni("FVisionLib", "FVlib_ApplyFileSucceed", "视觉库数据应用成功！", M_StrPath);
            FVlib_WhetherDeleteFile = C_APILib.ReadIni("FVisionLib", "FVlib_WhetherDeleteFile", "是否删除本地库文件？", M_StrPath);
            #endregion //FVisionLib

            #region FLMatch
            // Large-format match window in section FLMatch: title, drawing-region group,
            // feature-box and processing-drawing options, and a message that the image or region
            // is missing.
            FLMatch_Text = C_APILib.ReadIni("FLMatch", "FLMatch_Text", "大幅面匹配", M_StrPath);
            FLMatch_DrawRegionSet = C_APILib.ReadIni("FLMatch", "FLMatch_DrawRegionSet", "绘制区域设置", M_StrPath);
            FLMatch_DrawRegion = C_APILib.ReadIni("FLMatch", "FLMatch_DrawRegion", "特征框", M_StrPath);
            FLMatch_DrawProRegion = C_APILib.ReadIni("FLMatch", "FLMatch_DrawProRegion", "加工图档", M_StrPath);
            FLMatch_NoImage = C_APILib.ReadIni("FLMatch", "FLMatch_NoImage", "图像或者区域不存在", M_StrPath);
            #endregion //FLMatch

            #region FCutLine
            // Cross-cutting window in section FCutLine: title, get-cross-centre and send-result
            // actions, a result caption and a confirmation question about cutting.
            FCutLine_Text = C_APILib.ReadIni("FCutLine", "FCutLine_Text", "切十字", M_StrPath);
            FCutLine_GetResult = C_APILib.ReadIni("FCutLine", "FCutLine_GetResult", "获取十字中心", M_StrPath);
            FCutLine_SendResult = C_APILib.ReadIni("FCutLine", "FCutLine_SendResult", "发送结果", M_StrPath);
            FCutLine_Result = C_APILib.ReadIni("FCutLine", "FCutLine_Result", "结果", M_StrPath);
            FCutLine_WhetherCut = C_APILib.ReadIni("FCutLine", "FCutLine_WhetherCut", "是否切十字？", M_StrPath);
            #endregion //FCutLine

            #region FMosaic
            // Stitching-calibration window in section FMosaic: title, captions for the two source
            // images and the stitched image, and the camera-settings group.
            FMosaic_Text = C_APILib.ReadIni("FMosaic", "FMosaic_Text", "图像拼接标定", M_StrPath);
            FMosaic_Image1 = C_APILib.ReadIni("FMosaic", "FMosaic_Image1", "图像1", M_StrPath);
            FMosaic_Image2 = C_APILib.ReadIni("FMosaic", "FMosaic_Image2", "图像2", M_StrPath);
            FMosaic_MoasicImage = C_APILib.ReadIni("FMosaic", "FMosaic_MoasicImage", "拼接图像", M_StrPath);
            FMosaic_CameraSet = C_APILib.ReadIni("FMosaic", "FMosaic_CameraSet", "相机设置", M_StrPath);
            // Grid-calibration stitching texts: the two grid regions, the grid parameter group
            // with grid length and left/right grid distance, and the grid-point extraction group.
            FMosaic_GridCaliMosaic = C_APILib.ReadIni("FMosaic", "FMosaic_GridCaliMosaic", "网格标定拼接", M_StrPath);
            FMosaic_GridRegion1 = C_APILib.ReadIni("FMosaic", "FMosaic_GridRegion1", "网格1区域", M_StrPath);
            FMosaic_GridRegion2 = C_APILib.ReadIni("FMosaic", "FMosaic_GridRegion2", "网格2区域", M_StrPath);
            FMosaic_GridParamSet = C_APILib.ReadIni("FMosaic", "FMosaic_GridParamSet", "网格参数设置", M_StrPath);
            FMosaic_GridLength = C_APILib.ReadIni("FMosaic", "FMosaic_GridLength", "网格长度：", M_StrPath);
            FMosaic_GridDistance = C_APILib.ReadIni("FMosaic", "FMosaic_GridDistance", "左右格距离：", M_StrPath);
            FMosaic_GridPointParamSet = C_APILib.ReadIni("FMosaic", "FMosaic_GridPointParamSet", "提取网格点参数设置", M_StrPath);
            // Stitching parameter group: border percentage, overlap percentage, and X and Y
            // compensation labels, each ending in a full-width colon.
            FMosaic_MosaicParamSet = C_APILib.ReadIni("FMosaic", "FMosaic_MosaicParamSet", "拼接参数设置", M_StrPath);
            FMosaic_BorderPercent = C_APILib.ReadIni("FMosaic", "FMosaic_BorderPercent", "边缘百分比：", M_StrPath);
            FMosaic_OverlapPercent = C_APILib.ReadIni("FMosaic", "FMosaic_OverlapPercent", "重叠百分比：", M_StrPath);
            FMosaic_XCompensate = C_APILib.ReadIni("FMosaic", "FMosaic_XCompensate", "X方向补偿：", M_StrPath);
            FMosaic_YCompensate = C_APILib.ReadIni("FMosaic", "FMosaic_YCompensate", "Y方向补偿：", M_StrPath);
            // Actions for stitching calibration and one-click stitching, then messages for
            // shared-memory setup failure, success, failure, unreadable calibration data, a failed
            // stitching process and missing images or regions.
            FMosaic_MosaicCali = C_APILib.ReadIni("FMosaic", "FMosaic_MosaicCali", "拼接标定", M_StrPath);
            FMosaic_OnekeyMosaic = C_APILib.ReadIni("FMosaic", "FMosaic_OnekeyMosaic", "一键拼接", M_StrPath);
            FMosaic_ShareMosaicMemErr = C_APILib.ReadIni("FMosaic", "FMosaic_ShareMosaicMemErr", "初始化共享拼接数据内存失败", M_StrPath);
            FMosaic_MosaicSucceed = C_APILib.ReadIni("FMosaic", "FMosaic_MosaicSucceed", "拼接成功", M_StrPath);
            FMosaic_MosaicFailed = C_APILib.ReadIni("FMosaic", "FMosaic_MosaicFailed", "拼接失败", M_StrPath);
            FMosaic_ReadDataFailed = C_APILib.ReadIni("FMosaic", "FMosaic_ReadDataFailed", "读取拼接标定数据数据文件失败", M_StrPath);
            FMosaic_RunMosaicErr = C_APILib.ReadIni("FMosaic", "FMosaic_RunMosaicErr", "运行拼接进程失败", M_StrPath);
            FMosaic_NoMosaicImg = C_APILib.ReadIni("FMosaic", "FMosaic_NoMosaicImg", "拼接图像或者区域不存在", M_StrPath);
            // Buttons for opening the first and second source images.
            FMosaic_OpenImage1 = C_APILib.ReadIni("FMosaic", "FMosaic_OpenImage1", "打开图像1", M_StrPath);
            FMosaic_OpenImage2 = C_APILib.ReadIni("FMosaic", "FMosaic_OpenImage2", "打开图像2", M_StrPath);
            #endregion //FMosaic

            #region FSearchR
            // Search-region window in section FSearchR: title, X and Y start, X and Y spacing,
            // region width and height, region row and column counts, and Y centring.
            FSearchR_Text = C_APILib.ReadIni("FSearchR", "FSearchR_Text", "搜索区域设置", M_StrPath);
            FSearchR_XOrigin = C_APILib.ReadIni("FSearchR", "FSearchR_XOrigin", "X起点：", M_StrPath);
            FSearchR_YOrigin = C_APILib.ReadIni("FSearchR", "FSearchR_YOrigin", "Y起点：", M_StrPath);
            FSearchR_XSpacing = C_APILib.ReadIni("FSearchR", "FSearchR_XSpacing", "X间距：", M_StrPath);
            FSearchR_YSpacing = C_APILib.ReadIni("FSearchR", "FSearchR_YSpacing", "Y间距：", M_StrPath);
            FSearchR_RegionWidth = C_APILib.ReadIni("FSearchR", "FSearchR_RegionWidth", "区域宽：", M_StrPath);
            FSearchR_RegionHeight = C_APILib.ReadIni("FSearchR", "FSearchR_RegionHeight", "区域高：", M_StrPath);
            FSearchR_RegionRow = C_APILib.ReadIni("FSearchR", "FSearchR_RegionRow", "区域行数：", M_StrPath);
            FSearchR_RegionCol = C_APILib.ReadIni("FSearchR", "FSearchR_RegionCol", "区域列数：", M_StrPath);
            FSearchR_CenterY = C_APILib.ReadIni("FSearchR", "FSearchR_CenterY", "Y向居中：", M_StrPath);
            #endregion //FSearchR

            #region FMulWideS
            // Over-format compensation window in section FMulWideS: title, enable switch (keyed
            // IsOff), unit, feed compensation per sheet, and number of sheets.
            FMulWideS_Text = C_APILib.ReadIni("FMulWideS", "FMulWideS_Text", "超幅面补偿设置", M_StrPath);
            FMulWideS_IsOff = C_APILib.ReadIni("FMulWideS", "FMulWideS_IsOff", "启用补偿", M_StrPath);
            FMulWideS_Unit = C_APILib.ReadIni("FMulWideS", "FMulWideS_Unit", "单位", M_StrPath);
            FMulWideS_EachWideOff = C_APILib.ReadIni("FMulWideS", "FMulWideS_EachWideOff", "每版送料补偿值", M_StrPath);
            FMulWideS_WideNum = C_APILib.ReadIni("FMulWideS", "FMulWideS_WideNum", "版数", M_StrPath);

            #endregion //FMulWideS

        }

        #region FrmMain窗体参数

        //FrmMain窗体标题
        public string FMain_FrmMain = null;
        //FrmMain 拍照
        public string FMain_Snap = null;
        //FrmMain 预览
        public string FMain_Preview = null;
        //FrmMain 关闭预览
        public string FMain_ClosePre = null;
        //FrmMain 亮度
        public string FMain_Light = null;
        //FrmMain 匹配设置
        public string FMain_MatchSet = null;
        //FrmMain 生成模板
        public string FMain_CreateTemplate = null;
        //FrmMain 匹配
        public string FMain_Match = null;
        //FrmMain 载入模板
        public string FMain_LoadTemplate = null;
        //FrmMain 清除模板
        public string FMain_ClearTemplate = null;
        //FrmMain 保存模板
        public string FMain_SaveTemplate = null;
        //FrmMain 提边设置
        public string FMain_EdgeSet = null;
        //FrmMain 提边
        public string FMain_GetEdge = null;
        //FrmMain 标定
        public string FMain_Calibrate = null;
        //FrmMain 厚度
        public string FMain_labThickness = null;
        //FrmMain 激活
        public string FMain_Activate = null;
        //FrmMain 返回预览
        public string FMain_ReturnPre = null;
        //FrmMain 取消选择
        public string FMain_CancleSelect = null;
        //FrmMain 选择
        public string FMain_Select = null;
        //FrmMain 删除
        public string FMain_Delete = null;
        //FrmMain 打开图像
        public string FMain_OpenImage = null;
        //FrmMain 保存图像
        public string FMain_SaveImage = null;
        //FrmMain 清除显示
        public string FMain_ClearDis = null;
        //FrmMain 模板ID
        public string FMain_ModelID = null;
        //FrmMain 模板名称
        public string FMain_ModelName = null;
        //FrmMain 下一个
        public string FMain_Next = null;
        //FrmMain 上一个
        public string FMain_Last = null;
        //FrmMain 取消激活
        public string FMain_Deactivation = null;
        //FrmMain 振镜校正
        public string FMain_ScannerCali = null;
        //FrmMain 视觉库管理
        public string FMain_VisionLib = null;
        //FrmMain 编辑模板
        public string FMain_EditTPL = null;
        //FrmMain 拼接
        public string FMain_Mosaic = null;
        //FrmMain 大幅面匹配
        public string FMain_LMatch = null;
        //FrmMain 相机旋转角度
        public string FMain_CameraAngle = null;
        //FrmMain 相机类型
        public string FMain_CameraType = null;
        //FrmMain 单反
        public string FMain_SLR = null;
        //FrmMain 工业相机
        public string FMain_Industrial = null;
        //FrmMain 双拼接相机
        public string FMain_MosaicCamera = null;
        //FrmMain 大小幅面相机
        public string FMain_LMatchCamera = null;
        /// <summary>
        /// Run-mode caption; OnLineMode and OffLineMode below are its two option texts. It stays
        /// null until ReadParameter assigns it.
        /// </summary>
        public string FMain_RunMode = null;
        //FrmMain 在线模式
        public string FMain_OnLineMode = null;
        //FrmMain 离线模式
        public string FMain_OffLineMode = null;
        /// <summary>
        /// Caption read from key FMain_MatchOffSet; its built-in text means "compensation
        /// settings".
        /// </summary>
        public string FMain_MatchOffSet = null;
        /// <summary>
        /// Caption whose built-in text means "over-format settings".
        /// </summary>
        public string FMain_MulWideSet = null;
        /// <summary>
        /// Caption whose built-in text means "vision configuration".
        /// </summary>
        public string FMain_VisionSet = null;
        /// <summary>
        /// Switch caption for enabling image cropping; CutImgHeight holds the label for the crop
        /// height.
        /// </summary>
        public string FMain_IsCutImg = null;
        public string FMain_CutImgHeight = null;
        /// <summary>
        /// Direction caption for the dual stitching cameras; ShortCamMos and LongCamMos hold its
        /// short-edge and long-edge options.
        /// </summary>
        public string FMain_MosCamDirection = null;
        public string FMain_ShortCamMos = null;
        public string FMain_LongCamMos = null;


        public string FMain_RLTwoFeature = null;//区分左右匹配或角度匹配至少需要2个特征框
        public string FMain_RLAThreeFeature = null;//区分左右角度匹配至少需要3个特征框
        /// <summary>
        /// Message that adding the image to the file stream failed.
        /// </summary>
        public string FMain_AddStreamImgFailed = null;
        public string FMain_CreateModelFailed = null;
        /// <summary>
        /// Message about a vision-dongle fault.
        /// </summary>
        public string FMain_VisionDogException = null;
        public string FMain_SaveTemErr = null;
        public string FMain_CalDataErr = null;
        /// <summary>
        /// Three shared-memory setup failure messages, one each for parameters, match results and
        /// images.
        /// </summary>
        public string FMain_ShareParmMemErr = null;
        public string FMain_ShareMatchResMemErr = null;
        public string FMain_ShareImageMemErr = null;
        /// <summary>
        /// Read and return failure messages; each is filled from the FrmMain key of the same name.
        /// </summary>
        public string FMain_ReturnTemParmErr = null;
        public string FMain_ReadCalDataErr = null;
        public string FMain_ReadTemParamErr = null;
        public string FMain_ReadErr = null;
        public string FMain_ReadEgdeParamErr = null;
        /// <summary>
        /// Its built-in text is literally "dialog title".
        /// </summary>
        public string FMain_DialogTitle = null;
        public string FMain_ProcessDataErr = null;
        public string FMain_ReturnTemImageErr = null;
        public string FMain_EdgeErr = null;
        public string FMain_NoTemParam = null;
        /// <summary>
        /// The double underscore in this name matches its key, and both must stay the same for the
        /// read and the write to meet.
        /// </summary>
        public string FMain__NoTem = null;
        /// <summary>
        /// Success message after a template is saved; the neighbouring fields hold failure texts.
        /// </summary>
        public string FMain_SaveTemRig = null;
        public string FMain_GenTemErr = null;
        public string FMain_SnapErr = null;
        public string FMain_ReturnMatchResErr = null;
        public string FMain_MatchErr = null;
        /// <summary>
        /// Busy notice shown while matching runs.
        /// </summary>
        public string FMain_MatchRuning = null;
        public string FMain_GenTemRegionErr = null;
        public string FMain_IsClearAllTem = null;
        public string FMain_RunEdgeErr = null;
        /// <summary>
        /// "Tip" text, separate from FMsg_FrmInfo even though both start from the same built-in
        /// text.
        /// </summary>
        public string FMain_Tip = null;
        public string FMain_NoCalibrate = null;
        public string FMain_ImageAddFileErr = null;
        public string FMain_NoFinishCalib = null;
        public string FMain_NoFile = null;
        /// <summary>
        /// Message text whose key keeps the spelling SeriealErr.
        /// </summary>
        public string FMain_SeriealErr = null;
        public string FMain_Snapping = null;
        public string FMain_AutoMatching = null;
        /// <summary>
        /// Limit texts for 10 feature boxes and 9 templates; the numbers are only words in the
        /// strings.
        /// </summary>
        public string FMain_TenTemRegions = null;
        public string FMain_NineTems = null;
        /// <summary>
        /// Message for a failed language-config read; it holds whatever the last ReadParameter pass
        /// assigned, or null.
        /// </summary>
        public string FMain_ReadLangConfigFailed = null;
        /// <summary>
        /// Two helper-start failure texts, one per executable.
        /// </summary>
        public string FMain_MemoryReceiveFailed = null;
        public string FMain_MemoryReceiveLFailed = null;
        /// <summary>
        /// Messages for a camera photo timeout, a busy edge extraction and a vision licence fault.
        /// </summary>
        public string FMain_TakePicOverTime = null;
        public string FMain_GettingEdge = null;
        public string FMain_VisionLicErr = null;
        /// <summary>
        /// Message whose built-in text says there are more than 30 templates.
        /// </summary>
        public string FMain_GT30Model = null;
        public string FMain_SelectModelEdit = null;//请选择其中一个模板进行修改！
        public string FMain_GetModelSuccess = null;//获取模板数据成功。重新编辑模板后一定要点击生成模板，否则出错！

        #endregion

        #region FMatchSet窗体参数

        //FMatchSet窗体标题
        public string FMatchSet_FrmMatchSetting = null;
        //模板名称
        public string FMatchSet_labModName = null;
        //匹配方式
        public string FMatchSet_MatchMode = null;
        //普通匹配
        public string FMatchSet_GeneralMatch = null;
        //区分左右匹配
        public string FMatchSet_LRMatch = null;
        //角度匹配
        public string FMatchSet_AngleMatch = null;
        //区分左右角度匹配
        public string FMatchSet_LRAndAngleMatch = null;
        //图像处理方式
        public string FMatchSet_ImageProMode = null;
        //平滑处理
        public string FMatchSet_SmoothPro = null;
        //网纹处理
        public string FMatchSet_DilationPro = null;
        //平滑度
        public string FMatchSet_labSmooth = null;
        //对比度
        public string FMatchSet_labContrast = null;
        //特征模板参数
        public string FMatchSet_GroModelParam = null;
        //填充宽
        public string FMatchSet_labWidth = null;
        //填充高
        public string FMatchSet_labHeight = null;
        //模糊强度
        public string FMatchSet_labAmbiguity = null;
        //低对比度
        public string FMatchSet_labLowCon = null;
        //高对比度
        public string FMatchSet_labHighCon = null;
        //最小尺寸
        public string FMatchSet_labMinL = null;
        //最小对比度
        public string FMatchSet_labMinCon = null;
        //匹配参数
        public string FMatchSet_GroMatchParam = null;
        //相似度
        public string FMatchSet_labScore = null;
        //匹配角度
        public string FMatchSet_labAngle = null;
        //速度
        public string FMatchSet_labGreediness = null;
        //处理图像
        public string FMatchSet_ImagePro = null;
        //匹配
        public string FMatchSet_Match = null;
        //清除结果
        public string FMatchSet_ClearResult = null;
        //模板ID
        public string FMatchSet_labModID = null;
        //匹配类型
        public string FMatchSet_MatchType = null;
        //形状匹配
        public string FMatchSet_ShapeMatch = null;
        //互相关匹配
        public string FMatchSet_NCCMatch = null;
        //同时处理
        public string FMatchSet_BothProcess = null;
        //裁片数量
        public string FMatchSet_labMatchNums = null;
        //刷新
        public string FMatchSet_Refresh = null;
        //二次匹配设置
        public string FMatchSet_SecMSetting = null;
        //匹配区域
        public string FMatchSet_MatchRegion = null;
        //间隔匹配
        public string FMatchSet_IntervalNum = null;
        //二次定位
        public string FMatchSet_SecLocation = null;
        //路线搜索设置
        public string FMatchSet_RouteMatchSet = null;
        //启用无结果自动获取
        public string FMatchSet_RouAutoRes = null;
        //模板位置
        public string FMatchSet_RouModelPos = null;
        /// <summary>
        /// Message that an empty image cannot be saved.
        /// </summary>
        public string FMatchSet_EmptyImage = null;
        //匹配个数为
        public string FMatchSet_MatchNum = null;
        /// <summary>
        /// Message asking for an image on the main window before matching.
        /// </summary>
        public string FMatchSet_NoMatchPic = null;
        /// <summary>
        /// Failure texts for saving templates, creating templates, matching, serialization,
        /// returning results and deserializing results, in that order.
        /// </summary>
        public string FMatchSet_SaveModelFailed = null;
        public string FMatchSet_CreateModelFailed = null;
        public string FMatchSet_MatchlFailed = null;
        public string FMatchSet_SerialFailed = null;
        public string FMatchSet_MatchReturnFailed = null;
        public string FMatchSet_MatchDeserialFailed = null;
        /// <summary>
        /// Busy notice while matching runs.
        /// </summary>
        public string FMatchSet_WaitMatching = null;
        /// <summary>
        /// Same built-in text as FMain_MemoryReceiveFailed, but read and written under section
        /// FMatchSet.
        /// </summary>
        public string FMatchSet_MemoryReceiveFailed = null;
        /// <summary>
        /// Message that the window cannot be left after template creation failed.
        /// </summary>
        public string FMatchSet_ModelFailedNoExit = null;
        #endregion

        #region FCal窗体参数
        //FCal窗体标题
        public string FCal_FrmCalibration = null;
        //FCal拍照
        public string FCal_CamSnap = null;
        //FCal打开图像
        public string FCal_OpenImage = null;
        //FCal保存图像
        public string FCal_SaveImage = null;
        //FCal清除显示
        public string FCal_ClearShow = null;
        //FCal网格数据
        public string FCal_groupBox2 = null;
        //FCalX起点：
        public string FCal_label7 = null;
        //FCalY起点：
        public string FCal_label4 = null;
        //FCal网格宽：
        public string FCal_label11 = null;
        //FCal网格高：
        public string FCal_label12 = null;
        //FCal网格行数：
        public string FCal_label15 = null;
        //FCal网格列数：
        public string FCal_label16 = null;
        //FCal网格线提取
        public string FCal_groupBox1 = null;
        //FCal平滑系数：
        public string FCal_label1 = null;
        //FCal低阈值：
        public string FCal_label2 = null;
        //FCal高阈值：
        public string FCal_label3 = null;
        //FCal最短直线1：
        public string FCal_label6 = null;
        //FCal最短直线2：
        public string FCal_label13 = null;
        //FCal最长直线：
        public string FCal_label14 = null;
        //FCal切网格
        public string FCal_CutGrid = null;
        //FCal标定相机
        public string FCal_CalibrateCam = null;
        //FCal导出标定文件
        public string FCal_OutCalibration = null;
        //FCal载入标定文件
        public string FCal_LoadCalibration = null;
        //FCal标定步骤
        public string FCal_labelCalStep = null;
        /// <summary>
        /// Calibration messages; each field is filled from the FCal key of the same name.
        /// </summary>
        public string FCal_WrongHistoryParam = null;
        public string FCal_InitFailed = null;
        /// <summary>
        /// Question text asking whether to recalibrate over existing data.
        /// </summary>
        public string FCal_ExistCalibrationParam = null;
        public string FCal_PleaseTakePicture = null;
        public string FCal_ReadParamFailed = null;
        public string FCal_TakePictureFailed = null;
        /// <summary>
        /// Failure text for starting the line helper process.
        /// </summary>
        public string FCal_LineEXEFailed = null;
        public string FCal_OpenPictureFailed = null;
        public string FCal_SavePictureFailed = null;
        /// <summary>
        /// Success and failure texts for loading and saving calibration files.
        /// </summary>
        public string FCal_LoadCalFileSucceed = null;
        public string FCal_LoadCalFileFailed = null;
        public string FCal_SaveCalFileSucceed = null;
        public string FCal_SaveCalFileFailed = null;
        /// <summary>
        /// Confirmation question about starting grid cutting.
        /// </summary>
        public string FCal_IsCutGrid = null;
        public string FCal_CalFailed = null;
        public string FCal_CalSucceed = null;
        //线类型
        public string FCal_LineType = null;
        //绘制ROI区域
        public string FCal_DrawROI = null;
        // 机器加工幅面
        public string FCal_ProcessArea = null;
        #endregion

        #region FEdgeSet

        //FEdgeSet窗体标题
        public string FEdgeSet_FrmEdgeSetting = null;
        //图像处理
        public string FEdgeSet_tPageImgProcess = null;
        //处理类型：
        public string FEdgeSet_labelProcessType = null;
        //轮廓色差：
        public string FEdgeSet_labelContourTreshold = null;
        //保留内轮廓
        public string FEdgeSet_cBoxHoldInnerContour = null;
        //保留边角
        public string FEdgeSet_cBoxHoldAngle = null;
        //轮廓提取设置
        public string FEdgeSet_groupBoxSetGetEdge = null;
        //宽度过滤：
        public string FEdgeSet_labelWidth = null;
        //高度过滤：
        public string FEdgeSet_labelHeight = null;
        //轮廓平滑：
        public string FEdgeSet_labelSmooth = null;
        //内缩外扩：
        public string FEdgeSet_labelZoom = null;
        //提取轮廓
        public string FEdgeSet_btnTiqv = null;
        //清除轮廓
        public string FEdgeSet_btnClearContour = null;
        //清除显示
        public string FEdgeSet_ToolStripMenuItemClearShow = null;
        //打开图片
        public string FEdgeSet_ToolStripMenuItemOpenPic = null;
        //保存图片
        public string FEdgeSet_ToolStripMenuItemSavePic = null;
        //图像预处理
        public string FEdgeSet_tPageProcessing = null;
        //开闭运算
        public string FEdgeSet_lblOCoperation = null;
        //亮度补偿
        public string FEdgeSet_cBoxScaleImg = null;
        //选取区域
        public string FEdgeSet_btnDrawScaleImg = null;
        //区域处理
        public string FEdgeSet_cBoxSubRegion = null;
        //框选区域
        public string FEdgeSet_btnSubRegion = null;
        //绘制完成
        public string FEdgeSet_btnDrawFinish = null;
        //灰度反转
        public string FEdgeSet_cBoxInvert = null;
        //保留不封闭轮廓
        public string FEdgeSet_cBoxHoldOpenEdge = null;
        //提取预览
        public string FEdgeSet_btnEdgePre = null;//提取预览
        //读取提边数据有误，请检查是否存在历史数据文件！
        public string FEdgeSet_ReadWrongEdgeParam = null;
        //正在提取轮廓，请等待！
        public string FEdgeSet_WaitGettingEdge = null;
        //参数保存失败！
        public string FEdgeSet_SaveParamFailed = null;
        //保存图片成功！
        public string FEdgeSet_SavePicSucceed = null;
        //保存图片失败！
        public string FEdgeSet_SavePicFailed = null;
        //轮廓提取失败！
        public string FEdgeSet_GetEdgeFailed = null;
        //提取处理轮廓运行失败！
        public string FEdgeSet_GetEdgeRunFailed = null;
        //未选择图片处理类型！请重新选择
        public string FEdgeSet_SeclectPicType = null;
        //未选择平滑参数！请重新选择
        public string FEdgeSet_SeclectSmooth = null;

        //保留边角设置窗体标题
        public string FEdgeSet_FrmEdgeSettingA = null;
        //角点角度：
        public string FEdgeSet_A_MinAngle = null;
        //角点点数：
        public string FEdgeSet_A_PointsBetween = null;
        //直线角度：
        public string FEdgeSet_A_LineLimitDeg = null;
        //拟合间隔：
        public string FEdgeSet_A_GapPointNum = null;
        //拟合点数
        public string FEdgeSet_A_FitLinePointNum = null;
        //点数系数：
        public string FEdgeSet_A_DivNum = null;
        #endregion

        #region FModelName窗体参数

        //FModelName窗体标题
        public string FModelName_FrmModelName = null;
        //FModelName确定按钮
        public string FModelName_YesButton = null;
        //FModelName取消按钮
        public string FModelName_CancelButton = null;

        #endregion

        #region FMsg窗体参数

        //FMsg窗体标题--提示
        public string FMsg_FrmInfo = null;
        //FMsg窗体标题--警告
        public string FMsg_FrmWarn = null;
        //FMsg窗体标题--错误
        public string FMsg_FrmErr = null;
        //FMsg窗体按钮--确定
        public string FMsg_OKButton = null;
        //FMsg窗体按钮--取消
        public string FMsg_CancelButton = null;
        //FMsg窗体按钮--是
        public string FMsg_YesButton = null;
        //FMsg窗体按钮--否
        public string FMsg_NoButton = null;

        #endregion

        #region FMSannerCali窗体参数

        //网格数量
        public string FMScannerCali_GridNum = null;
        //幅面大小
        public string FMScannerCali_RangeSize = null;
        //旋转角度
        public string FMScannerCali_RotationAngle = null;
        //X方向镜像
        public string FMScannerCali_Mirr_X = null;
        //Y方向镜像
        public string FMScannerCali_Mirr_Y = null;
        //创建模板
        public string FMScannerCali_CreateTemp = null;
        //获取校正数据
        public string FMScannerCali_GetCaliData = null;
        //生成校正数据
        public string FMScannerCali_GeneratingCaliData = null;
        //校正数据生成完成
        public string FMScannerCali_GenCaliDataSucceed = null;
        //校正数据生成失败
        public string FMScannerCali_GenCaliDataFailed = null;
        //需要检测的数目---文本
        public string FMScannerCali_TestNum = null;
        //实际检测到的数目---文本
        public string FMScannerCali_AcutalNum = null;
        //模板大小--组合框标题
        public string FMScannerCali_ModelLen = null;

        //部分标定--文本
        public string FMScannerCali_PartCali = null;
        //起始行数--文本
        public string FMScannerCali_StartRow = null;
        //起始列数--文本
        public string FMScannerCali_StartCol = null;
        //行数--文本
        public string FMScannerCali_RowNum = null;
        //列数--文本
        public string FMScannerCali_ColNum = null;
        #endregion
    
        #region FVisionLib窗体参数
        // 视觉库窗体标题
        public string FVlib_Text = null;
        //本地库文件
        public string FVlib_lblVlibFile = null;
        //导入库文件
        public string FVlib_btnImportVLib = null;
        //保存库文件
        public string FVlib_btnSaveVLib = null;
        //应用库文件
        public string FVlib_btnApply = null;
        //删除库文件
        public string FVlib_btnDeleteVLib = null;
        //视觉库数据保存成功！
        public string FVlib_SaveFileSucceed = null;
        //视觉库数据应用成功！
        public string FVlib_ApplyFileSucceed = null;
        //是否删除本地库文件？
        public string FVlib_WhetherDeleteFile = null;
        #endregion

        #region FLMatch窗口参数
        //大幅面匹配
        public string FLMatch_Text = null;
        //绘制区域设置
        public string FLMatch_DrawRegionSet = null;
        //特征框
        public string FLMatch_DrawRegion = null;
        //加工图档
        public string FLMatch_DrawProRegion = null;
        //图像或者区域不存在
        public string FLMatch_NoImage = null;

        #endregion

        #region FCutLine窗体参数
        //切十字
        public string FCutLine_Text = null;
        //获取十字中心
        public string FCutLine_GetResult = null;
        //发送结果
        public string FCutLine_SendResult = null;
        //结果
        public string FCutLine_Result = null;
        //是否切十字
        public string FCutLine_WhetherCut = null;
        #endregion

        #region FMosaic窗体参数
        //图像拼接
        public string FMosaic_Text = null;
        //图像1
        public string FMosaic_Image1 = null;
        //图像2
        public string FMosaic_Image2 = null;
        //拼接的图像
        public string FMosaic_MoasicImage = null;
        //相机设置
        public string FMosaic_CameraSet = null;
        //网格标定拼接
        public string FMosaic_GridCaliMosaic = null;
        //网格1区域
        public string FMosaic_GridRegion1 = null;
        //网格2区域
        public string FMosaic_GridRegion2 = null;
        //网格参数设置
        public string FMosaic_GridParamSet = null;
        //网格长度
        public string FMosaic_GridLength = null;
        //左右格距离
        public string FMosaic_GridDistance = null;
        //提取网格点参数设置
        public string FMosaic_GridPointParamSet = null;
        //拼接参数设置
        public string FMosaic_MosaicParamSet = null;
        //边缘百分比
        public string FMosaic_BorderPercent = null;
        //重叠百分比
        public string FMosaic_OverlapPercent = null;
        //X方向补偿
        public string FMosaic_XCompensate = null;
        //Y方向补偿
        public string FMosaic_YCompensate = null;
        //拼接标定
        public string FMosaic_MosaicCali = null;
        //一键拼接
        public string FMosaic_OnekeyMosaic = null;
        //初始化拼接共享内存失败
        public string FMosaic_ShareMosaicMemErr = null;
        //拼接成功
        public string FMosaic_MosaicSucceed = null;
        //拼接失败
        public string FMosaic_MosaicFailed = null;
        //读取拼接标定数据数据文件失败
        public string FMosaic_ReadDataFailed = null;
        //运行拼接进程失败
        public string FMosaic_RunMosaicErr = null;
        //拼接图像或者区域不存在
        public string FMosaic_NoMosaicImg = null;
        //打开图像1
        public string FMosaic_OpenImage1 = null;
        //打开图像2
        public string FMosaic_OpenImage2 = null;
        #endregion

        #region FSearchR窗体参数
        //搜索区域设置
        public string FSearchR_Text = null;
        //X起点
        public string FSearchR_XOrigin = null;
        //Y起点
        public string FSearchR_YOrigin = null;
        //X间距
        public string FSearchR_XSpacing = null;
        //Y间距
        public string FSearchR_YSpacing = null;
        //区域宽
        public string FSearchR_RegionWidth = null;
        //区域高
        public string FSearchR_RegionHeight = null;
        //区域行数
        public string FSearchR_RegionRow = null;
        //区域列数
        public string FSearchR_RegionCol = null;
        //Y向居中
        public string FSearchR_CenterY = null;
        #endregion

        #region FMulWideS窗体参数
        //超幅面补偿设置
        public string FMulWideS_Text = null;
        //启用补偿
        public string FMulWideS_IsOff = null;
        //单位
        public string FMulWideS_Unit = null;
        //每版送料补偿值
        public string FMulWideS_EachWideOff = null;
        //版数
        public string FMulWideS_WideNum = null;

        #endregion

        #endregion

        #region 保存信息

        /// <summary>
        /// 保存语言配置文件
        /// </summary>
        /// <returns></returns>
        public bool SaveIniFile()
        {
            // Returns false if creating the file or any WriteIni call throws. Writes made before
            // the exception are not undone, so the file can end up with only some of its keys.
            try
            {
                // Creates the file only when it is missing. An existing file is not truncated
                // here, so what it already holds is left to the writes below.
                if (!File.Exists(M_StrPath))
                {
                    // File.Create returns an open stream, and the empty using block disposes it at
                    // once. The handle is therefore released before WriteIni opens the file. The
                    // new file is empty. A null or empty path, or a missing directory, throws here
                    // and the method returns false.
                    using (File.Create(M_StrPath))
                    {

                    }
                }

                #region FrmMain
                // Writes the current field values, not the built-in texts. When called from
                // ReadIniFile these are the values just read. A caller that changed a field in
                // between saves that change, and a field never read passes null.
                C_APILib.WriteIni("FrmMain", "FMain_FrmMain", FMain_FrmMain, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_Snap", FMain_Snap, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_Preview", FMain_Preview, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_ClosePre", FMain_ClosePre, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_Light", FMain_Light, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_MatchSet", FMain_MatchSet, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_CreateTemplate", FMain_CreateTemplate, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_Match", FMain_Match, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_LoadTemplate", FMain_LoadTemplate, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_ClearTemplate", FMain_ClearTemplate, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_SaveTemplate", FMain_SaveTemplate, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_EdgeSet", FMain_EdgeSet, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_GetEdge", FMain_GetEdge, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_Calibrate", FMain_Calibrate, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_labThickness", FMain_labThickness, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_Activate", FMain_Activate, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_ReturnPre", FMain_ReturnPre, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_CancleSelect", FMain_CancleSelect, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_Select", FMain_Select, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_Delete", FMain_Delete, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_OpenImage", FMain_OpenImage, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_SaveImage", FMain_SaveImage, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_ClearDis", FMain_ClearDis, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_ModelID", FMain_ModelID, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_ModelName", FMain_ModelName, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_Next", FMain_Next, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_Last", FMain_Last, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_Deactivation", FMain_Deactivation, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_ScannerCali", FMain_ScannerCali, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_VisionLib", FMain_VisionLib, M_StrPath);

                // Writes for the template-editing, stitching and large-format match captions. Each
                // pair of section and key mirrors the matching read.
                C_APILib.WriteIni("FrmMain", "FMain_EditTPL", FMain_EditTPL, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_Mosaic", FMain_Mosaic, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_LMatch", FMain_LMatch, M_StrPath);

                // Camera-type caption and options, written under the same keys they were read
                // from.
                C_APILib.WriteIni("FrmMain", "FMain_CameraAngle", FMain_CameraAngle, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_CameraType", FMain_CameraType, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_SLR", FMain_SLR, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_Industrial", FMain_Industrial, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_MosaicCamera", FMain_MosaicCamera, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_LMatchCamera", FMain_LMatchCamera, M_StrPath);


                // Run-mode, compensation and over-format captions.
                C_APILib.WriteIni("FrmMain", "FMain_RunMode", FMain_RunMode, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_OnLineMode", FMain_OnLineMode, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_OffLineMode", FMain_OffLineMode, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_MatchOffSet", FMain_MatchOffSet, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_MulWideSet", FMain_MulWideSet, M_StrPath);


                // Vision-configuration and cropping captions, then the stitching-direction texts.
                C_APILib.WriteIni("FrmMain", "FMain_VisionSet", FMain_VisionSet, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_IsCutImg", FMain_IsCutImg, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_CutImgHeight", FMain_CutImgHeight, M_StrPath);

                C_APILib.WriteIni("FrmMain", "FMain_MosCamDirection", FMain_MosCamDirection, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_ShortCamMos", FMain_ShortCamMos, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_LongCamMos", FMain_LongCamMos, M_StrPath);
                // Message texts of the main window, written in the same order ReadParameter reads
                // them.
                C_APILib.WriteIni("FrmMain", "FMain_RLTwoFeature", FMain_RLTwoFeature, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_RLAThreeFeature", FMain_RLAThreeFeature, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_AddStreamImgFailed", FMain_AddStreamImgFailed, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_CreateModelFailed", FMain_CreateModelFailed, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_VisionDogException", FMain_VisionDogException, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_SaveTemErr", FMain_SaveTemErr, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_CalDataErr", FMain_CalDataErr, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_ShareParmMemErr", FMain_ShareParmMemErr, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_ShareMatchResMemErr", FMain_ShareMatchResMemErr, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_ShareImageMemErr", FMain_ShareImageMemErr, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_ReturnTemParmErr", FMain_ReturnTemParmErr, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_ReadCalDataErr", FMain_ReadCalDataErr, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_ReadTemParamErr", FMain_ReadTemParamErr, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_ReadErr", FMain_ReadErr, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_ReadEgdeParamErr", FMain_ReadEgdeParamErr, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_DialogTitle", FMain_DialogTitle, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_ProcessDataErr", FMain_ProcessDataErr, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_ReturnTemImageErr", FMain_ReturnTemImageErr, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_EdgeErr", FMain_EdgeErr, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_NoTemParam", FMain_NoTemParam, M_StrPath);
                // The key with the double underscore is written exactly as it was read.
                C_APILib.WriteIni("FrmMain", "FMain__NoTem", FMain__NoTem, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_SaveTemRig", FMain_SaveTemRig, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_GenTemErr", FMain_GenTemErr, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_SnapErr", FMain_SnapErr, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_ReturnMatchResErr", FMain_ReturnMatchResErr, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_MatchErr", FMain_MatchErr, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_MatchRuning", FMain_MatchRuning, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_GenTemRegionErr", FMain_GenTemRegionErr, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_IsClearAllTem", FMain_IsClearAllTem, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_RunEdgeErr", FMain_RunEdgeErr, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_Tip", FMain_Tip, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_NoCalibrate", FMain_NoCalibrate, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_ImageAddFileErr", FMain_ImageAddFileErr, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_NoFinishCalib", FMain_NoFinishCalib, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_NoFile", FMain_NoFile, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_SeriealErr", FMain_SeriealErr, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_Snapping", FMain_Snapping, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_AutoMatching", FMain_AutoMatching, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_TenTemRegions", FMain_TenTemRegions, M_StrPath);
                // Limit and helper-failure texts; the numbers in them are stored as plain text.
                C_APILib.WriteIni("FrmMain", "FMain_NineTems", FMain_NineTems, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_ReadLangConfigFailed", FMain_ReadLangConfigFailed, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_MemoryReceiveFailed", FMain_MemoryReceiveFailed, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_MemoryReceiveLFailed", FMain_MemoryReceiveLFailed, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_TakePicOverTime", FMain_TakePicOverTime, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_GettingEdge", FMain_GettingEdge, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_VisionLicErr", FMain_VisionLicErr, M_StrPath);
                // Last two FrmMain messages, about template count and template editing.
                C_APILib.WriteIni("FrmMain", "FMain_GT30Model", FMain_GT30Model, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_SelectModelEdit", FMain_SelectModelEdit, M_StrPath);
                C_APILib.WriteIni("FrmMain", "FMain_GetModelSuccess", FMain_GetModelSuccess, M_StrPath);


                #endregion

                #region FMatchSet

                // Match-window texts under section FMatchSet, the same section the reads use.
                C_APILib.WriteIni("FMatchSet", "FMatchSet_FrmMatchSetting", FMatchSet_FrmMatchSetting, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_labModName", FMatchSet_labModName, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_MatchMode", FMatchSet_MatchMode, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_GeneralMatch", FMatchSet_GeneralMatch, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_LRMatch", FMatchSet_LRMatch, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_AngleMatch", FMatchSet_AngleMatch, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_LRAndAngleMatch", FMatchSet_LRAndAngleMatch, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_ImageProMode", FMatchSet_ImageProMode, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_SmoothPro", FMatchSet_SmoothPro, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_DilationPro", FMatchSet_DilationPro, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_labSmooth", FMatchSet_labSmooth, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_labContrast", FMatchSet_labContrast, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_GroModelParam", FMatchSet_GroModelParam, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_labWidth", FMatchSet_labWidth, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_labHeight", FMatchSet_labHeight, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_labAmbiguity", FMatchSet_labAmbiguity, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_labLowCon", FMatchSet_labLowCon, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_labHighCon", FMatchSet_labHighCon, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_labMinL", FMatchSet_labMinL, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_labMinCon", FMatchSet_labMinCon, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_GroMatchParam", FMatchSet_GroMatchParam, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_labScore", FMatchSet_labScore, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_labAngle", FMatchSet_labAngle, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_labGreediness", FMatchSet_labGreediness, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_ImagePro", FMatchSet_ImagePro, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_Match", FMatchSet_Match, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_ClearResult", FMatchSet_ClearResult, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_labModID", FMatchSet_labModID, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_MatchType", FMatchSet_MatchType, M_StrPath);
                // Match-type options, piece count, refresh and secondary-matching texts.
                C_APILib.WriteIni("FMatchSet", "FMatchSet_ShapeMatch", FMatchSet_ShapeMatch, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_NCCMatch", FMatchSet_NCCMatch, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_BothProcess", FMatchSet_BothProcess, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_labMatchNums", FMatchSet_labMatchNums, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_Refresh", FMatchSet_Refresh, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_SecMSetting", FMatchSet_SecMSetting, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_MatchRegion", FMatchSet_MatchRegion, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_IntervalNum", FMatchSet_IntervalNum, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_SecLocation", FMatchSet_SecLocation, M_StrPath);
                // Route-search texts, then the match-window messages.
                C_APILib.WriteIni("FMatchSet", "FMatchSet_RouteMatchSet", FMatchSet_RouteMatchSet, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_RouAutoRes", FMatchSet_RouAutoRes, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_RouModelPos", FMatchSet_RouModelPos, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_EmptyImage", FMatchSet_EmptyImage, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_MatchNum", FMatchSet_MatchNum, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_NoMatchPic", FMatchSet_NoMatchPic, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_SaveModelFailed", FMatchSet_SaveModelFailed, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_CreateModelFailed", FMatchSet_CreateModelFailed, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_MatchlFailed", FMatchSet_MatchlFailed, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_SerialFailed", FMatchSet_SerialFailed, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_MatchReturnFailed", FMatchSet_MatchReturnFailed, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_MatchDeserialFailed", FMatchSet_MatchDeserialFailed, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_WaitMatching", FMatchSet_WaitMatching, M_StrPath);
                // Helper-start text under FMatchSet, separate from the FrmMain copy.
                C_APILib.WriteIni("FMatchSet", "FMatchSet_MemoryReceiveFailed", FMatchSet_MemoryReceiveFailed, M_StrPath);
                C_APILib.WriteIni("FMatchSet", "FMatchSet_ModelFailedNoExit", FMatchSet_ModelFailedNoExit, M_StrPath);
                #endregion

                #region FCal

                // Calibration-window texts under section FCal.
                C_APILib.WriteIni("FCal", "FCal_FrmCalibration", FCal_FrmCalibration, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_CamSnap", FCal_CamSnap, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_OpenImage", FCal_OpenImage, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_SaveImage", FCal_SaveImage, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_ClearShow", FCal_ClearShow, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_groupBox2", FCal_groupBox2, M_StrPath);
                // The numbered label keys are written under the same names they were read with,
                // whatever their meaning.
                C_APILib.WriteIni("FCal", "FCal_label7", FCal_label7, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_label4", FCal_label4, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_label11", FCal_label11, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_label12", FCal_label12, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_label15", FCal_label15, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_label16", FCal_label16, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_groupBox1", FCal_groupBox1, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_label1", FCal_label1, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_label2", FCal_label2, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_label3", FCal_label3, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_label6", FCal_label6, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_label13", FCal_label13, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_label14", FCal_label14, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_CutGrid", FCal_CutGrid, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_CalibrateCam", FCal_CalibrateCam, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_OutCalibration", FCal_OutCalibration, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_LoadCalibration", FCal_LoadCalibration, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_labelCalStep", FCal_labelCalStep, M_StrPath);
                // Calibration messages, then the three texts added at the end of the FCal reads.
                C_APILib.WriteIni("FCal", "FCal_WrongHistoryParam", FCal_WrongHistoryParam, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_InitFailed", FCal_InitFailed, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_ExistCalibrationParam", FCal_ExistCalibrationParam, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_PleaseTakePicture", FCal_PleaseTakePicture, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_ReadParamFailed", FCal_ReadParamFailed, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_TakePictureFailed", FCal_TakePictureFailed, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_LineEXEFailed", FCal_LineEXEFailed, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_OpenPictureFailed", FCal_OpenPictureFailed, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_SavePictureFailed", FCal_SavePictureFailed, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_LoadCalFileSucceed", FCal_LoadCalFileSucceed, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_LoadCalFileFailed", FCal_LoadCalFileFailed, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_SaveCalFileSucceed", FCal_SaveCalFileSucceed, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_SaveCalFileFailed", FCal_SaveCalFileFailed, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_IsCutGrid", FCal_IsCutGrid, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_CalFailed", FCal_CalFailed, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_CalSucceed", FCal_CalSucceed, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_LineType", FCal_LineType, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_DrawROI", FCal_DrawROI, M_StrPath);
                C_APILib.WriteIni("FCal", "FCal_ProcessArea", FCal_ProcessArea, M_StrPath);
                #endregion

                #region FEdgeSet

                // Edge-settings texts under section FEdgeSet.
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_FrmEdgeSetting", FEdgeSet_FrmEdgeSetting, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_tPageImgProcess", FEdgeSet_tPageImgProcess, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_labelProcessType", FEdgeSet_labelProcessType, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_labelContourTreshold", FEdgeSet_labelContourTreshold, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_cBoxHoldInnerContour", FEdgeSet_cBoxHoldInnerContour, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_cBoxHoldAngle", FEdgeSet_cBoxHoldAngle, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_groupBoxSetGetEdge", FEdgeSet_groupBoxSetGetEdge, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_labelWidth", FEdgeSet_labelWidth, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_labelHeight", FEdgeSet_labelHeight, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_labelSmooth", FEdgeSet_labelSmooth, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_labelZoom", FEdgeSet_labelZoom, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_btnTiqv", FEdgeSet_btnTiqv, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_btnClearContour", FEdgeSet_btnClearContour, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_ToolStripMenuItemClearShow", FEdgeSet_ToolStripMenuItemClearShow, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_ToolStripMenuItemOpenPic", FEdgeSet_ToolStripMenuItemOpenPic, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_ToolStripMenuItemSavePic", FEdgeSet_ToolStripMenuItemSavePic, M_StrPath);
                // Here the write order departs from the read order: the messages and the A_
                // corner-window keys come before the preprocessing-tab keys. Lookups go by section
                // and key, so only the layout of a freshly written file changes.
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_ReadWrongEdgeParam", FEdgeSet_ReadWrongEdgeParam, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_WaitGettingEdge", FEdgeSet_WaitGettingEdge, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_SaveParamFailed", FEdgeSet_SaveParamFailed, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_SavePicSucceed", FEdgeSet_SavePicSucceed, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_SavePicFailed", FEdgeSet_SavePicFailed, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_GetEdgeFailed", FEdgeSet_GetEdgeFailed, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_GetEdgeRunFailed", FEdgeSet_GetEdgeRunFailed, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_SeclectPicType", FEdgeSet_SeclectPicType, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_SeclectSmooth", FEdgeSet_SeclectSmooth, M_StrPath);
                // Corner-keeping window title and labels under the same section.
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_FrmEdgeSettingA", FEdgeSet_FrmEdgeSettingA, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_A_MinAngle", FEdgeSet_A_MinAngle, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_A_PointsBetween", FEdgeSet_A_PointsBetween, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_A_LineLimitDeg", FEdgeSet_A_LineLimitDeg, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_A_GapPointNum", FEdgeSet_A_GapPointNum, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_A_FitLinePointNum", FEdgeSet_A_FitLinePointNum, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_A_DivNum", FEdgeSet_A_DivNum, M_StrPath);

                // Preprocessing-tab texts, written last in this section.
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_tPageProcessing", FEdgeSet_tPageProcessing, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_lblOCoperation", FEdgeSet_lblOCoperation, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_cBoxScaleImg", FEdgeSet_cBoxScaleImg, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_btnDrawScaleImg", FEdgeSet_btnDrawScaleImg, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_cBoxSubRegion", FEdgeSet_cBoxSubRegion, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_btnSubRegion", FEdgeSet_btnSubRegion, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_btnDrawFinish", FEdgeSet_btnDrawFinish, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_cBoxInvert", FEdgeSet_cBoxInvert, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_cBoxHoldOpenEdge", FEdgeSet_cBoxHoldOpenEdge, M_StrPath);
                C_APILib.WriteIni("FEdgeSet", "FEdgeSet_btnEdgePre", FEdgeSet_btnEdgePre, M_StrPath);

                #endregion

                #region FModelName

                // Model-name dialog title and buttons.
                C_APILib.WriteIni("FModelName", "FModelName_FrmModelName", FModelName_FrmModelName, M_StrPath);
                C_APILib.WriteIni("FModelName", "FModelName_YesButton", FModelName_YesButton, M_StrPath);
                C_APILib.WriteIni("FModelName", "FModelName_CancelButton", FModelName_CancelButton, M_StrPath);

                #endregion

                #region FMsg

                // Shared message-box titles and buttons.
                C_APILib.WriteIni("FMsg", "FMsg_FrmInfo", FMsg_FrmInfo, M_StrPath);
                C_APILib.WriteIni("FMsg", "FMsg_FrmWarn", FMsg_FrmWarn, M_StrPath);
                C_APILib.WriteIni("FMsg", "FMsg_FrmErr", FMsg_FrmErr, M_StrPath);
                C_APILib.WriteIni("FMsg", "FMsg_OKButton", FMsg_OKButton, M_StrPath);
                C_APILib.WriteIni("FMsg", "FMsg_CancelButton", FMsg_CancelButton, M_StrPath);
                C_APILib.WriteIni("FMsg", "FMsg_YesButton", FMsg_YesButton, M_StrPath);
                C_APILib.WriteIni("FMsg", "FMsg_NoButton", FMsg_NoButton, M_StrPath);
                #endregion

                #region FMSannerCali

                // Galvanometer-correction texts under the section spelled FMSannerCali, the same
                // spelling the reads use.
                C_APILib.WriteIni("FMSannerCali", "FMScannerCali_GridNum", FMScannerCali_GridNum, M_StrPath);
                C_APILib.WriteIni("FMSannerCali", "FMScannerCali_RangeSize", FMScannerCali_RangeSize, M_StrPath);
                C_APILib.WriteIni("FMSannerCali", "FMScannerCali_RotationAngle", FMScannerCali_RotationAngle, M_StrPath);
                C_APILib.WriteIni("FMSannerCali", "FMScannerCali_Mirr_X", FMScannerCali_Mirr_X, M_StrPath);
                C_APILib.WriteIni("FMSannerCali", "FMScannerCali_Mirr_Y", FMScannerCali_Mirr_Y, M_StrPath);
                C_APILib.WriteIni("FMSannerCali", "FMScannerCali_CreateTemp", FMScannerCali_CreateTemp, M_StrPath);
                C_APILib.WriteIni("FMSannerCali", "FMScannerCali_GetCaliData", FMScannerCali_GetCaliData, M_StrPath);
                C_APILib.WriteIni("FMSannerCali", "FMScannerCali_GeneratingCaliData", FMScannerCali_GeneratingCaliData, M_StrPath);
                C_APILib.WriteIni("FMSannerCali", "FMScannerCali_GenCaliDataSucceed", FMScannerCali_GenCaliDataSucceed, M_StrPath);
                C_APILib.WriteIni("FMSannerCali", "FMScannerCali_GenCaliDataFailed", FMScannerCali_GenCaliDataFailed, M_StrPath);
                C_APILib.WriteIni("FMSannerCali", "FMScannerCali_TestNum", FMScannerCali_TestNum, M_StrPath);
                C_APILib.WriteIni("FMSannerCali", "FMScannerCali_AcutalNum", FMScannerCali_AcutalNum, M_StrPath);
                C_APILib.WriteIni("FMSannerCali", "FMScannerCali_ModelLen", FMScannerCali_ModelLen, M_StrPath);

                #endregion

                #region FVisionLib

                // Vision-library texts under section FVisionLib with FVlib keys.
                C_APILib.WriteIni("FVisionLib", "FVlib_Text", FVlib_Text, M_StrPath);
                C_APILib.WriteIni("FVisionLib", "FVlib_lblVlibFile", FVlib_lblVlibFile, M_StrPath);
                C_APILib.WriteIni("FVisionLib", "FVlib_btnImportVLib", FVlib_btnImportVLib, M_StrPath);
                C_APILib.WriteIni("FVisionLib", "FVlib_btnSaveVLib", FVlib_btnSaveVLib, M_StrPath);
                C_APILib.WriteIni("FVisionLib", "FVlib_btnApply", FVlib_btnApply, M_StrPath);
                C_APILib.WriteIni("FVisionLib", "FVlib_btnDeleteVLib", FVlib_btnDeleteVLib, M_StrPath);
                C_APILib.WriteIni("FVisionLib", "FVlib_SaveFileSucceed", FVlib_SaveFileSucceed, M_StrPath);
                C_APILib.WriteIni("FVisionLib", "FVlib_ApplyFileSucceed", FVlib_ApplyFileSucceed, M_StrPath);
                C_APILib.WriteIni("FVisionLib", "FVlib_WhetherDeleteFile", FVlib_WhetherDeleteFile, M_StrPath);
                #endregion

                #region FLMatch

                // Large-format match texts.
                C_APILib.WriteIni("FLMatch", "FLMatch_Text", FLMatch_Text, M_StrPath);
                C_APILib.WriteIni("FLMatch", "FLMatch_DrawRegionSet", FLMatch_DrawRegionSet, M_StrPath);
                C_APILib.WriteIni("FLMatch", "FLMatch_DrawRegion", FLMatch_DrawRegion, M_StrPath);
                C_APILib.WriteIni("FLMatch", "FLMatch_DrawProRegion", FLMatch_DrawProRegion, M_StrPath);
                C_APILib.WriteIni("FLMatch", "FLMatch_NoImage", FLMatch_NoImage, M_StrPath);

                #endregion

                #region FCutLine

                // Cross-cutting window texts.
                C_APILib.WriteIni("FCutLine", "FCutLine_Text", FCutLine_Text, M_StrPath);
                C_APILib.WriteIni("FCutLine", "FCutLine_GetResult", FCutLine_GetResult, M_StrPath);
                C_APILib.WriteIni("FCutLine", "FCutLine_SendResult", FCutLine_SendResult, M_StrPath);
                C_APILib.WriteIni("FCutLine", "FCutLine_Result", FCutLine_Result, M_StrPath);
                C_APILib.WriteIni("FCutLine", "FCutLine_WhetherCut", FCutLine_WhetherCut, M_StrPath);

                #endregion

                #region FMosaic
                // Stitching-window captions and group texts.
                C_APILib.WriteIni("FMosaic", "FMosaic_Text", FMosaic_Text, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_Image1", FMosaic_Image1, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_Image2", FMosaic_Image2, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_MoasicImage", FMosaic_MoasicImage, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_CameraSet", FMosaic_CameraSet, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_GridCaliMosaic", FMosaic_GridCaliMosaic, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_GridRegion1", FMosaic_GridRegion1, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_GridRegion2", FMosaic_GridRegion2, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_GridParamSet", FMosaic_GridParamSet, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_GridLength", FMosaic_GridLength, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_GridDistance", FMosaic_GridDistance, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_GridPointParamSet", FMosaic_GridPointParamSet, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_MosaicParamSet", FMosaic_MosaicParamSet, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_BorderPercent", FMosaic_BorderPercent, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_OverlapPercent", FMosaic_OverlapPercent, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_XCompensate", FMosaic_XCompensate, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_YCompensate", FMosaic_YCompensate, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_MosaicCali", FMosaic_MosaicCali, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_OnekeyMosaic", FMosaic_OnekeyMosaic, M_StrPath);
                // Stitching messages about shared memory, result, data file, process and missing
                // image.
                C_APILib.WriteIni("FMosaic", "FMosaic_ShareMosaicMemErr", FMosaic_ShareMosaicMemErr, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_MosaicSucceed", FMosaic_MosaicSucceed, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_MosaicFailed", FMosaic_MosaicFailed, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_ReadDataFailed", FMosaic_ReadDataFailed, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_RunMosaicErr", FMosaic_RunMosaicErr, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_NoMosaicImg", FMosaic_NoMosaicImg, M_StrPath);

                // The two open-image button texts.
                C_APILib.WriteIni("FMosaic", "FMosaic_OpenImage1", FMosaic_OpenImage1, M_StrPath);
                C_APILib.WriteIni("FMosaic", "FMosaic_OpenImage2", FMosaic_OpenImage2, M_StrPath);

                #endregion

                #region FSearchR
                // Search-region window texts.
                C_APILib.WriteIni("FSearchR", "FSearchR_Text", FSearchR_Text, M_StrPath);
                C_APILib.WriteIni("FSearchR", "FSearchR_XOrigin", FSearchR_XOrigin, M_StrPath);
                C_APILib.WriteIni("FSearchR", "FSearchR_YOrigin", FSearchR_YOrigin, M_StrPath);
                C_APILib.WriteIni("FSearchR", "FSearchR_XSpacing", FSearchR_XSpacing, M_StrPath);
                C_APILib.WriteIni("FSearchR", "FSearchR_YSpacing", FSearchR_YSpacing, M_StrPath);
                C_APILib.WriteIni("FSearchR", "FSearchR_RegionWidth", FSearchR_RegionWidth, M_StrPath);
                C_APILib.WriteIni("FSearchR", "FSearchR_RegionHeight", FSearchR_RegionHeight, M_StrPath);
                C_APILib.WriteIni("FSearchR", "FSearchR_RegionRow", FSearchR_RegionRow, M_StrPath);
                C_APILib.WriteIni("FSearchR", "FSearchR_RegionCol", FSearchR_RegionCol, M_StrPath);
                C_APILib.WriteIni("FSearchR", "FSearchR_CenterY", FSearchR_CenterY, M_StrPath);
                #endregion

                #region FMulWideS
                // Over-format compensation texts, the last section written.
                C_APILib.WriteIni("FMulWideS", "FMulWideS_Text", FMulWideS_Text, M_StrPath);
                C_APILib.WriteIni("FMulWideS", "FMulWideS_IsOff", FMulWideS_IsOff, M_StrPath);
                C_APILib.WriteIni("FMulWideS", "FMulWideS_Unit", FMulWideS_Unit, M_StrPath);
                C_APILib.WriteIni("FMulWideS", "FMulWideS_EachWideOff", FMulWideS_EachWideOff, M_StrPath);
                C_APILib.WriteIni("FMulWideS", "FMulWideS_WideNum", FMulWideS_WideNum, M_StrPath);
                #endregion

                // Reached only when file creation and every WriteIni call finished without
                // throwing.
                return true;
            }
            catch
            {
                // Any exception from File.Create or a write ends up here. ReadIniFile does not
                // look at this result.
                return false;
            }
        }

        #endregion 保存信息

    }
}
