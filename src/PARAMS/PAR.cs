/*
 * Describes the byte layouts of a device's fixed and modifiable parameter blocks as static tables
 * of COMMON.devParms entries, in a base form (fixDef, varDef) and a longer 0101 form (fix0101,
 * var0101). In each entry, the first number is where a field starts and the second is how many
 * bytes it spans. Each next start equals the previous start plus that width, except at the ranges
 * var0101 leaves uncovered. Each table closes with a zero-width entry at start 0, labelled as the
 * end. The arrays are built once, before PAR is first used, and are shared through public static
 * fields.
 */
namespace PARAMS
{
    /// <summary>
    /// fixDef has 39 fields covering bytes 0 to 100, and varDef has 29 single fields covering bytes
    /// 0 to 47. varDef then has ten five-field blocks, m0 to m9, of 8 bytes each (3+1+1+1+2)
    /// starting at 48 + 8·k. For example, m9 starts at 48 + 72 = 120, so varDef ends at byte 127.
    /// Only the first entry of each fixed table passes 1 as the third argument; every other entry
    /// in all four tables passes 0. Labels such as "UNIT:|....kfiN|" give eight positions for the
    /// eight bits of a one-byte field, with dots for bits left unnamed.
    /// </summary>
    class PAR
    {
        /// <summary>
        /// Empty because every member of PAR is static: an instance holds no state, and the tables
        /// are reached through the type name.
        /// </summary>
        public PAR()
        {

        }
        // 固定參數
        public static COMMON.devParms[] fixDef = new COMMON.devParms[] {
            new COMMON.devParms(0,4,1,new byte[4],"數泓印記"),                  //数泓印记
            new COMMON.devParms(4,2,0,new byte[2],"數泓產品類別LH"),            //数泓产品类别LH
            new COMMON.devParms(6,2,0,new byte[2],"數泓產品型號"),              //数泓产品型号
            new COMMON.devParms(8, 2,0,new byte[2],"硬體版本"),                 //硬件版本
            new COMMON.devParms(10,2,0,new byte[2],"參數版本"),                 //参数版本
            new COMMON.devParms(12,1,0,new byte[1],"CHAN:|.AAA.TTT|A:角，T:扭"),    //CHAN 角度，扭力測量 測量類型
            new COMMON.devParms(13,1,0,new byte[1],"MODE:|Q...AFTP|Q:qc，A:角,F:首,T:隨,P:峰,"),  //MODE 運作模式 運作模式
            new COMMON.devParms(14,1,0,new byte[1],"UNIT:|....kfiN|k:kgcm,f:ftlb,i:inlb,N:Nm"),  //UNIT 單位 單位
            new COMMON.devParms(15,1,0,new byte[1],"FUNC:|C..J.WBR|C:圖,J:判,W:Wifi,B:藍牙,R:無線"),    //FUNC 功能
            new COMMON.devParms(16,4,0,new byte[4],"產品序號1"),                 //產品序號1
            new COMMON.devParms(20,4,0,new byte[4],"產品序號2"),                 //產品序號2
            new COMMON.devParms(24,4,0,new byte[4],"產品序號3"),                 //產品序號3
            new COMMON.devParms(28,4,0,new byte[4],"產品序號4"),                 //產品序號4
            new COMMON.devParms(32,4,0,new byte[4],"扭力正轉K0值"),             //扭力正转K0值
            new COMMON.devParms(36,4,0,new byte[4],"扭力逆轉K0值"),             //扭力逆转K0值
            new COMMON.devParms(40,4,0,new byte[4],"扭力正轉K1值"),             //扭力正转K1值
            new COMMON.devParms(44,4,0,new byte[4],"扭力逆轉K1值"),             //扭力逆转K1值
            new COMMON.devParms(48,4,0,new byte[4],"角度K值"),                  //角度K值
            new COMMON.devParms(52,2,0,new byte[2],"校正日期*"),                //校正日期
            new COMMON.devParms(54,2,0,new byte[2],"下次校正日期*"),            //下次校正日期
            new COMMON.devParms(56,2,0,new byte[2],"顯示下限"),                 //显示下限
            new COMMON.devParms(58,2,0,new byte[2],"極限扭力值(顯示用)"),       //极限扭力值
            new COMMON.devParms(60,2,0,new byte[2],"極限扭力值(記錄用)"),       //极限扭力值
            new COMMON.devParms(62,2,0,new byte[2],"最大扭力值"),               //最大扭力值
            new COMMON.devParms(64, 2,0,new byte[2],"EEPROM位址"),               //EEPROM位置
            new COMMON.devParms(66,2,0,new byte[2],"記錄最大筆數"),             //记录最大笔数
            new COMMON.devParms(68,2,0,new byte[4],"記錄開始位址"),             //记录开始位置
            new COMMON.devParms(70,1,0,new byte[1],"小數位數:角度|扭力"),       //小数位数
            new COMMON.devParms(71,1,0,new byte[1],"ADC左移位元"),              //ADC左移位数
            new COMMON.devParms(72,1,0,new byte[1],"1P下探幅度(0.1%)"),         //1P下探幅度
            new COMMON.devParms(73,1,0,new byte[1],"測頭：取樣速度"),           //测头：取样速度
            new COMMON.devParms(74,2,0,new byte[2],"扭力下限"),                 //扭力下限
            new COMMON.devParms(76,4,0,new byte[4],"角度補償KA"),               //角度补偿KA
            new COMMON.devParms(80,4,0,new byte[4],"扭力正轉K2值"),             //扭力正转K2值
            new COMMON.devParms(84,4,0,new byte[4],"扭力逆轉K2值"),             //扭力逆转K2值
            new COMMON.devParms(88,4,0,new byte[4],"角度補償KB"),               //角度补偿KB
            new COMMON.devParms(92,4,0,new byte[4],"角度補償KC"),               //角度补偿KC
            new COMMON.devParms(96,4,0,new byte[4],"校正前總次數*"),            //校正前总次数
            new COMMON.devParms(100,1,0,new byte[1],"SFF ON/OFF Flag"),          //SFF ON/OFF标志

            // 结束

            new COMMON.devParms(0,0,0,new byte[1],"結束")
        };
        // 可修改参数
        public static COMMON.devParms[] varDef = new COMMON.devParms[] {
            new COMMON.devParms(0  ,2,0,new byte[2],"LED0%*"),                //LED0%
            new COMMON.devParms(2  ,2,0,new byte[2],"LED1%*"),                //LED1%
            new COMMON.devParms(4  ,2,0,new byte[2],"LED2%*"),                //LED2%
            new COMMON.devParms(6  ,2,0,new byte[2],"LED3%*"),                //LED3%
            new COMMON.devParms(8  ,2,0,new byte[2],"LED4%*"),                //LED4%
            new COMMON.devParms(10 ,2,0,new byte[2],"LED5%*"),                //LED5%

            new COMMON.devParms(12,1,0,new byte[1],"低於下限LED顯示*"),       //LED1:闪烁， LED2:恒亮
            new COMMON.devParms(13,1,0,new byte[1],"上下限之間LED顯示*"),     //LED1:闪烁， LED2:恒亮
            new COMMON.devParms(14,1,0,new byte[1],"高於上限LED顯示*"),       //LED1:闪烁， LED2:恒亮
            new COMMON.devParms(15,1,0,new byte[1],"保留"),                   //保留


            new COMMON.devParms(16,2,0,new byte[2],"使用次數(校正後)"),  //使用次数
            new COMMON.devParms(18,2,0,new byte[2],"裝置ID"),           //装置ID
            new COMMON.devParms(20, 2,0,new byte[2],"自動關機時間(秒)"), //自动关机时间
            new COMMON.devParms(22,2,0,new byte[2],"超過極限扭力"),     //超过极限扭力
            new COMMON.devParms(24,2,0,new byte[2],"目前記錄序號"),     //记录当前序号
            new COMMON.devParms(26,2,0,new byte[2],"循環記錄結束"),     //循环记录结束
            new COMMON.devParms(28,2,0,new byte[2],"循環記錄開始"),     //循环记录开始
            new COMMON.devParms(30,2,0,new byte[2],"密碼[0:不鎖][0xFFFF:鎖(無密碼)][其他(鎖密碼)]"),   //密码
            new COMMON.devParms(32, 1,0,new byte[1],"操作模式(m0~m9)"),         //操作模式
            new COMMON.devParms(33,1,0,new byte[1],"警告聲與燈, b0:聲音,b1燈"), //警告声音与警告灯
            new COMMON.devParms(34,1,0,new byte[1],"SFF|.....NAH|N:NGGO,A:AutoSave,H:Hold"),     //SFF设定|多余2位|XX N:NGGO，A:AutoSave  H:Hold
            new COMMON.devParms(35,1,0,new byte[1],"A-UI"),                                      //A-UI
            new COMMON.devParms(36,2,0,new byte[2],"保持設定（保留）"),                         //保持設定（保留）
            new COMMON.devParms(38,2,0,new byte[2],"接收器ID"),                                //接收器ID
            new COMMON.devParms(40,2,0,new byte[2],"無線設定:|功率|頻道|\r\n"),                //无线设定
            new COMMON.devParms(42,1,0,new byte[1],"最小操作模式"),                             //最小操作模式
            new COMMON.devParms(43, 1,0,new byte[1],"最大操作模式"),                            //最大操作模式
            new COMMON.devParms(44,2,0,new byte[2],"未上傳記錄開始"),                           //未上传记录开始
            new COMMON.devParms(46,2,0,new byte[2],"保留"),                                     //保留

            // 0
            new COMMON.devParms(48,3,0,new byte[3],"m0目標值"),                                 //m0目标值
            new COMMON.devParms(51,1,0,new byte[1],"模式單位"),                                 //模式单位
            new COMMON.devParms(52,1,0,new byte[1],"上限%"),                                    //上限%
            new COMMON.devParms(53,1,0,new byte[1],"下限%"),                                     //下限%
            new COMMON.devParms(54,2,0,new byte[2],"目標值2"),                                  //目标值2


            // 1
            new COMMON.devParms(56,3,0,new byte[3],"m1目標值"),                                 //m1目标值
            new COMMON.devParms(59,1,0,new byte[1],"模式單位"),                                 //模式单位
            new COMMON.devParms(60,1,0,new byte[1],"上限%"),                                    //上限%
            new COMMON.devParms(61,1,0,new byte[1],"下限%"),                                     //下限%
            new COMMON.devParms(62,2,0,new byte[2],"目標值2"),                                  //目标值2

            // 2
            new COMMON.devParms(64,3,0,new byte[3],"m2目標值"),                                 //m2目标值
            new COMMON.devParms(67,1,0,new byte[1],"模式單位"),                                 //模式单位
            new COMMON.devParms(68,1,0,new byte[1],"上限%"),                                    //上限%
            new COMMON.devParms(69,1,0,new byte[1],"下限%"),                                     //下限%
            new COMMON.devParms(70,2,0,new byte[2],"目標值2"),                                  //目标值2

            // 3
            new COMMON.devParms(72,3,0,new byte[3],"m3目標值"),                                 //m3目标值
            new COMMON.devParms(75,1,0,new byte[1],"模式單位"),                                 //模式单位
            new COMMON.devParms(76,1,0,new byte[1],"上限%"),                                    //上限%
            new COMMON.devParms(77,1,0,new byte[1],"下限%"),                                     //下限%
            new COMMON.devParms(78,2,0,new byte[2],"目標值2"),                                  //目标值2

            // 4
            new COMMON.devParms(80,3,0,new byte[3],"m4目標值"),                                 //m4目标值
            new COMMON.devParms(83,1,0,new byte[1],"模式單位"),                                 //模式单位
            new COMMON.devParms(84,1,0,new byte[1],"上限%"),                                    //上限%
            new COMMON.devParms(85,1,0,new byte[1],"下限%"),                                     //下限%
            new COMMON.devParms(86,2,0,new byte[2],"目標值2"),                                  //目标值2

            // 5
            new COMMON.devParms(88,3,0,new byte[3],"m5目標值"),                                 //m5目标值
            new COMMON.devParms(91,1,0,new byte[1],"模式單位"),                                 //模式单位
            new COMMON.devParms(92,1,0,new byte[1],"上限%"),                                    //上限%
            new COMMON.devParms(93,1,0,new byte[1],"下限%"),                                     //下限%
            new COMMON.devParms(94,2,0,new byte[2],"目標值2"),                                  //目标值2

            // 6
            new COMMON.devParms(96,3,0,new byte[3],"m6目標值"),                                 //m6目标值
            new COMMON.devParms(99,1,0,new byte[1],"模式單位"),                                 //模式单位
            new COMMON.devParms(100,1,0,new byte[1],"上限%"),                                    //上限%
            new COMMON.devParms(101,1,0,new byte[1],"下限%"),                                     //下限%
            new COMMON.devParms(102,2,0,new byte[2],"目標值2"),                                  //目标值2

            // 7
            new COMMON.devParms(104,3,0,new byte[3],"m7目標值"),                                 //m7目标值
            new COMMON.devParms(107,1,0,new byte[1],"模式單位"),                                 //模式单位
            new COMMON.devParms(108,1,0,new byte[1],"上限%"),                                    //上限%
            new COMMON.devParms(109,1,0,new byte[1],"下限%"),                                     //下限%
            new COMMON.devParms(110,2,0,new byte[2],"目標值2"),                                  //目标值2
            
            // 8
            new COMMON.devParms(112,3,0,new byte[3],"m8目標值"),                                 //m8目标值
            new COMMON.devParms(115,1,0,new byte[1],"m8模式單位"),                               //模式单位
            new COMMON.devParms(116,1,0,new byte[1],"m8上限%"),                                    //上限%
            new COMMON.devParms(117,1,0,new byte[1],"m8下限%"),                                     //下限%
            new COMMON.devParms(118,2,0,new byte[2],"目標值2"),                                  //目标值2

            // 9
            new COMMON.devParms(120,3,0,new byte[3],"m9目標值"),                                 //m9目标值
            new COMMON.devParms(123,1,0,new byte[1],"m9模式單位"),                                 //模式单位
            new COMMON.devParms(124,1,0,new byte[1],"m9上限%"),                                    //上限%
            new COMMON.devParms(125,1,0,new byte[1],"m9下限%"),                                     //下限%
            new COMMON.devParms(126,2,0,new byte[2],"目標值2"),                                  //目标值2

            // 結束
            new COMMON.devParms(0,0,0,new byte[1],"結束")
        };
        /// <summary>
        /// Matches fixDef entry for entry for its first 39 fields, with the same starts, widths and
        /// labels, except the one-byte FUNC field at 15. Its label names two extra bits, H and j,
        /// and contains a newline so the text spans two lines. Three fields follow from byte 101: a
        /// one-byte field whose label packs m in bits 0 to 3 and n in bits 4 to 7, then two
        /// two-byte fields at 102 and 104. The table therefore ends at byte 105 instead of 100.
        /// Code that picks between fixDef and fix0101 must read the same starts for every shared
        /// field.
        /// </summary>
        public static COMMON.devParms[] fix0101=new COMMON.devParms[] {
            new COMMON.devParms(0,4,1,new byte[4],"數泓印記"),                  //数泓印记
            new COMMON.devParms(4,2,0,new byte[2],"數泓產品類別LH"),            //数泓产品类别LH
            new COMMON.devParms(6,2,0,new byte[2],"數泓產品型號"),              //数泓产品型号
            new COMMON.devParms(8, 2,0,new byte[2],"硬體版本"),                 //硬件版本
            new COMMON.devParms(10,2,0,new byte[2],"參數版本"),                 //参数版本
            new COMMON.devParms(12,1,0,new byte[1],"CHAN:|.AAA.TTT|A:角，T:扭"),    //CHAN 角度，扭力測量 測量類型
            new COMMON.devParms(13,1,0,new byte[1],"MODE:|Q...AFTP|Q:qc，A:角,F:首,T:隨,P:峰,"),  //MODE 運作模式 運作模式
            new COMMON.devParms(14,1,0,new byte[1],"UNIT:|....kfiN|k:kgcm,f:ftlb,i:inlb,N:Nm"),  //UNIT 單位 單位
            new COMMON.devParms(15,1,0,new byte[1],"FUNC:|C.HJjWBR|C:圖形,H:換頭,J:判定,\n              |j:工序,W:Wifi,B:藍牙,R:無線"),    //FUNC 功能
            new COMMON.devParms(16,4,0,new byte[4],"產品序號1"),                 //產品序號1
            new COMMON.devParms(20,4,0,new byte[4],"產品序號2"),                 //產品序號2
            new COMMON.devParms(24,4,0,new byte[4],"產品序號3"),                 //產品序號3
            new COMMON.devParms(28,4,0,new byte[4],"產品序號4"),                 //產品序號4
            new COMMON.devParms(32,4,0,new byte[4],"扭力正轉K0值"),             //扭力正转K0值
            new COMMON.devParms(36,4,0,new byte[4],"扭力逆轉K0值"),             //扭力逆转K0值
            new COMMON.devParms(40,4,0,new byte[4],"扭力正轉K1值"),             //扭力正转K1值
            new COMMON.devParms(44,4,0,new byte[4],"扭力逆轉K1值"),             //扭力逆转K1值
            new COMMON.devParms(48,4,0,new byte[4],"角度K值"),                  //角度K值
            new COMMON.devParms(52,2,0,new byte[2],"校正日期*"),                //校正日期
            new COMMON.devParms(54,2,0,new byte[2],"下次校正日期*"),            //下次校正日期
            new COMMON.devParms(56,2,0,new byte[2],"顯示下限"),                 //显示下限
            new COMMON.devParms(58,2,0,new byte[2],"極限扭力值(顯示用)"),       //极限扭力值
            new COMMON.devParms(60,2,0,new byte[2],"極限扭力值(記錄用)"),       //极限扭力值
            new COMMON.devParms(62,2,0,new byte[2],"最大扭力值"),               //最大扭力值
            new COMMON.devParms(64, 2,0,new byte[2],"EEPROM位址"),               //EEPROM位置
            new COMMON.devParms(66,2,0,new byte[2],"記錄最大筆數"),             //记录最大笔数
            new COMMON.devParms(68,2,0,new byte[4],"記錄開始位址"),             //记录开始位置
            new COMMON.devParms(70,1,0,new byte[1],"小數位數:角度|扭力"),       //小数位数
            new COMMON.devParms(71,1,0,new byte[1],"ADC左移位元"),              //ADC左移位数
            new COMMON.devParms(72,1,0,new byte[1],"1P下探幅度(0.1%)"),         //1P下探幅度
            new COMMON.devParms(73,1,0,new byte[1],"測頭：取樣速度"),           //测头：取样速度
            new COMMON.devParms(74,2,0,new byte[2],"扭力下限"),                 //扭力下限
            new COMMON.devParms(76,4,0,new byte[4],"角度補償KA"),               //角度补偿KA
            new COMMON.devParms(80,4,0,new byte[4],"扭力正轉K2值"),             //扭力正转K2值
            new COMMON.devParms(84,4,0,new byte[4],"扭力逆轉K2值"),             //扭力逆转K2值
            new COMMON.devParms(88,4,0,new byte[4],"角度補償KB"),               //角度补偿KB
            new COMMON.devParms(92,4,0,new byte[4],"角度補償KC"),               //角度补偿KC
            new COMMON.devParms(96,4,0,new byte[4],"校正前總次數*"),            //校正前总次数
            new COMMON.devParms(100,1,0,new byte[1],"SFF ON/OFF Flag"),          //SFF ON/OFF标志
            new COMMON.devParms(101,1,0,new byte[2],"Hm-Hn,b0_3:m, b4_7:n"),          //Hm-Hn
            new COMMON.devParms(102,2,0,new byte[2],"桿身長度"),          //桿身長度
            new COMMON.devParms(104,2,0,new byte[2],"校正頭長"),          //校正頭長
            // 结束

            new COMMON.devParms(0,0,0,new byte[1],"結束")
        };
        /// <summary>
        /// Keeps varDef's first 29 fields at bytes 0 to 45 unchanged. varDef's two-byte reserved
        /// field at 46 is replaced by two one-byte fields, at 46 and 47. Nine two-byte H1 to H9
        /// entries follow at 48 + 2·i, ending at byte 65. Bytes 66 to 79 belong to no entry.
        /// Sixteen mode blocks, m0 to mF named by the hex digit k, start at 80 + 12·k. Each block
        /// has 10 bytes of fields (3+1+1+1+2, then two one-byte fields for screw count and flag),
        /// leaving two bytes uncovered. For example, mA has k = 10, so it starts at 80 + 120 = 200.
        /// mF starts at 260, and its last field sits at 269.
        /// </summary>
        public static COMMON.devParms[] var0101 = new COMMON.devParms[] {
            new COMMON.devParms(0  ,2,0,new byte[2],"LED0%*"),                //LED0%
            new COMMON.devParms(2  ,2,0,new byte[2],"LED1%*"),                //LED1%
            new COMMON.devParms(4  ,2,0,new byte[2],"LED2%*"),                //LED2%
            new COMMON.devParms(6  ,2,0,new byte[2],"LED3%*"),                //LED3%
            new COMMON.devParms(8  ,2,0,new byte[2],"LED4%*"),                //LED4%
            new COMMON.devParms(10 ,2,0,new byte[2],"LED5%*"),                //LED5%

            new COMMON.devParms(12,1,0,new byte[1],"低於下限LED顯示*"),       //LED1:闪烁， LED2:恒亮
            new COMMON.devParms(13,1,0,new byte[1],"上下限之間LED顯示*"),     //LED1:闪烁， LED2:恒亮
            new COMMON.devParms(14,1,0,new byte[1],"高於上限LED顯示*"),       //LED1:闪烁， LED2:恒亮
            new COMMON.devParms(15,1,0,new byte[1],"保留"),                   //保留


            new COMMON.devParms(16,2,0,new byte[2],"使用次數(校正後)"),  //使用次数
            new COMMON.devParms(18,2,0,new byte[2],"裝置ID"),           //装置ID
            new COMMON.devParms(20, 2,0,new byte[2],"自動關機時間(秒)"), //自动关机时间
            new COMMON.devParms(22,2,0,new byte[2],"超過極限扭力"),     //超过极限扭力
            new COMMON.devParms(24,2,0,new byte[2],"目前記錄序號"),     //记录当前序号
            new COMMON.devParms(26,2,0,new byte[2],"循環記錄結束"),     //循环记录结束
            new COMMON.devParms(28,2,0,new byte[2],"循環記錄開始"),     //循环记录开始
            new COMMON.devParms(30,2,0,new byte[2],"密碼[0:不鎖][0xFFFF:鎖(無密碼)][其他(鎖密碼)]"),   //密码
            new COMMON.devParms(32, 1,0,new byte[1],"操作模式(m0~m9)"),         //操作模式
            new COMMON.devParms(33,1,0,new byte[1],"警告聲與燈, b0:聲音,b1燈"), //警告声音与警告灯
            new COMMON.devParms(34,1,0,new byte[1],"SFF|.....NAH|N:NGGO,A:AutoSave,H:Hold"),     //SFF设定|多余2位|XX N:NGGO，A:AutoSave  H:Hold
            new COMMON.devParms(35,1,0,new byte[1],"A-UI"),                                      //A-UI
            new COMMON.devParms(36,2,0,new byte[2],"保持設定（保留）"),                         //保持設定（保留）
            new COMMON.devParms(38,2,0,new byte[2],"接收器ID"),                                //接收器ID
            new COMMON.devParms(40,2,0,new byte[2],"無線設定:|功率|頻道|\r\n"),                //无线设定
            new COMMON.devParms(42,1,0,new byte[1],"最小操作模式"),                             //最小操作模式
            new COMMON.devParms(43, 1,0,new byte[1],"最大操作模式"),                            //最大操作模式
            new COMMON.devParms(44,2,0,new byte[2],"未上傳記錄開始"),                           //未上传记录开始
            new COMMON.devParms(46,1,0,new byte[1],"工序設定"),                                    //工序設定
            new COMMON.devParms(47,1,0,new byte[1],"換頭設定"),

            // 扭力換頭
            new COMMON.devParms(48,2,0,new byte[2],"H1長度"),
            new COMMON.devParms(50,2,0,new byte[2],"H2長度"),
            new COMMON.devParms(52,2,0,new byte[2],"H3長度"),
            new COMMON.devParms(54,2,0,new byte[2],"H4長度"),
            new COMMON.devParms(56,2,0,new byte[2],"H5長度"),
            new COMMON.devParms(58,2,0,new byte[2],"H6長度"),
            new COMMON.devParms(60,2,0,new byte[2],"H7長度"),
            new COMMON.devParms(62,2,0,new byte[2],"H8長度"),
            new COMMON.devParms(64,2,0,new byte[2],"H9長度"),


            // 0
            new COMMON.devParms(80,3,0,new byte[3],"m0目標值"),                                 //m0目标值
            new COMMON.devParms(83,1,0,new byte[1],"模式單位"),                                 //模式单位
            new COMMON.devParms(84,1,0,new byte[1],"上限%"),                                    //上限%
            new COMMON.devParms(85,1,0,new byte[1],"下限%"),                                     //下限%
            new COMMON.devParms(86,2,0,new byte[2],"目標值2"),                                  //目标值2
            new COMMON.devParms(88,1,0,new byte[1],"螺絲數"),                                  //工序螺絲數
            new COMMON.devParms(89,1,0,new byte[1],"旗標"),                                  //工序旗標

            // 1
            new COMMON.devParms(92,3,0,new byte[3],"m1目標值"),                                 //m1目标值
            new COMMON.devParms(95,1,0,new byte[1],"模式單位"),                                 //模式单位
            new COMMON.devParms(96,1,0,new byte[1],"上限%"),                                    //上限%
            new COMMON.devParms(97,1,0,new byte[1],"下限%"),                                     //下限%
            new COMMON.devParms(98,2,0,new byte[2],"目標值2"),                                  //目标值2
            new COMMON.devParms(100,1,0,new byte[1],"螺絲數"),                                  //工序螺絲數
            new COMMON.devParms(101,1,0,new byte[1],"旗標"),                                  //工序旗標

            // 2
            new COMMON.devParms(104,3,0,new byte[3],"m2目標值"),                                 //m2目标值
            new COMMON.devParms(107,1,0,new byte[1],"模式單位"),                                 //模式单位
            new COMMON.devParms(108,1,0,new byte[1],"上限%"),                                    //上限%
            new COMMON.devParms(109,1,0,new byte[1],"下限%"),                                     //下限%
            new COMMON.devParms(110,2,0,new byte[2],"目標值2"),                                  //目标值2
            new COMMON.devParms(112,1,0,new byte[1],"螺絲數"),                                  //工序螺絲數
            new COMMON.devParms(113,1,0,new byte[1],"旗標"),                                  //工序旗標

            // 3
            new COMMON.devParms(116,3,0,new byte[3],"m3目標值"),                                 //m3目标值
            new COMMON.devParms(119,1,0,new byte[1],"模式單位"),                                 //模式单位
            new COMMON.devParms(120,1,0,new byte[1],"上限%"),                                    //上限%
            new COMMON.devParms(121,1,0,new byte[1],"下限%"),                                     //下限%
            new COMMON.devParms(122,2,0,new byte[2],"目標值2"),                                  //目标值2
            new COMMON.devParms(124,1,0,new byte[1],"螺絲數"),                                  //工序螺絲數
            new COMMON.devParms(125,1,0,new byte[1],"旗標"),                                  //工序旗標

            // 4
            new COMMON.devParms(128,3,0,new byte[3],"m4目標值"),                                 //m4目标值
            new COMMON.devParms(131,1,0,new byte[1],"模式單位"),                                 //模式单位
            new COMMON.devParms(132,1,0,new byte[1],"上限%"),                                    //上限%
            new COMMON.devParms(133,1,0,new byte[1],"下限%"),                                     //下限%
            new COMMON.devParms(134,2,0,new byte[2],"目標值2"),                                  //目标值2
            new COMMON.devParms(136,1,0,new byte[1],"螺絲數"),                                  //工序螺絲數
            new COMMON.devParms(137,1,0,new byte[1],"旗標"),                                  //工序旗標

            // 5
            new COMMON.devParms(140,3,0,new byte[3],"m5目標值"),                                 //m5目标值
            new COMMON.devParms(143,1,0,new byte[1],"模式單位"),                                 //模式单位
            new COMMON.devParms(144,1,0,new byte[1],"上限%"),                                    //上限%
            new COMMON.devParms(145,1,0,new byte[1],"下限%"),                                     //下限%
            new COMMON.devParms(146,2,0,new byte[2],"目標值2"),                                  //目标值2
            new COMMON.devParms(148,1,0,new byte[1],"螺絲數"),                                  //工序螺絲數
            new COMMON.devParms(149,1,0,new byte[1],"旗標"),                                  //工序旗標

            // 6
            new COMMON.devParms(152,3,0,new byte[3],"m6目標值"),                                 //m6目标值
            new COMMON.devParms(155,1,0,new byte[1],"模式單位"),                                 //模式单位
            new COMMON.devParms(156,1,0,new byte[1],"上限%"),                                    //上限%
            new COMMON.devParms(157,1,0,new byte[1],"下限%"),                                     //下限%
            new COMMON.devParms(158,2,0,new byte[2],"目標值2"),                                  //目标值2
            new COMMON.devParms(160,1,0,new byte[1],"螺絲數"),                                  //工序螺絲數
            new COMMON.devParms(161,1,0,new byte[1],"旗標"),                                  //工序旗標
            
            // 7
            new COMMON.devParms(164,3,0,new byte[3],"m7目標值"),                                 //m7目标值
            new COMMON.devParms(167,1,0,new byte[1],"模式單位"),                                 //模式单位
            new COMMON.devParms(168,1,0,new byte[1],"上限%"),                                    //上限%
            new COMMON.devParms(169,1,0,new byte[1],"下限%"),                                     //下限%
            new COMMON.devParms(170,2,0,new byte[2],"目標值2"),                                  //目标值2
            new COMMON.devParms(172,1,0,new byte[1],"螺絲數"),                                  //工序螺絲數
            new COMMON.devParms(173,1,0,new byte[1],"旗標"),                                  //工序旗標
            
            // 8
            new COMMON.devParms(176,3,0,new byte[3],"m8目標值"),                                 //m8目标值
            new COMMON.devParms(179,1,0,new byte[1],"m8模式單位"),                               //模式单位
            new COMMON.devParms(180,1,0,new byte[1],"m8上限%"),                                    //上限%
            new COMMON.devParms(181,1,0,new byte[1],"m8下限%"),                                     //下限%
            new COMMON.devParms(182,2,0,new byte[2],"目標值2"),                                  //目标值2
            new COMMON.devParms(184,1,0,new byte[1],"螺絲數"),                                  //工序螺絲數
            new COMMON.devParms(185,1,0,new byte[1],"旗標"),                                  //工序旗標

            // 9
            new COMMON.devParms(188,3,0,new byte[3],"m9目標值"),                                 //m9目标值
            new COMMON.devParms(191,1,0,new byte[1],"m9模式單位"),                                 //模式单位
            new COMMON.devParms(192,1,0,new byte[1],"m9上限%"),                                    //上限%
            new COMMON.devParms(193,1,0,new byte[1],"m9下限%"),                                     //下限%
            new COMMON.devParms(194,2,0,new byte[2],"目標值2"),                                  //目标值2
           new COMMON.devParms(196,1,0,new byte[1],"螺絲數"),                                  //工序螺絲數
            new COMMON.devParms(197,1,0,new byte[1],"旗標"),                                  //工序旗標
 
 
 
            // A
            new COMMON.devParms(200,3,0,new byte[3],"mA目標值"),                                 //mA目标值
            new COMMON.devParms(203,1,0,new byte[1],"mA模式單位"),                                 //模式单位
            new COMMON.devParms(204,1,0,new byte[1],"mA上限%"),                                    //上限%
            new COMMON.devParms(205,1,0,new byte[1],"mA下限%"),                                     //下限%
            new COMMON.devParms(206,2,0,new byte[2],"目標值2"),                                  //目标值2
            new COMMON.devParms(208,1,0,new byte[1],"螺絲數"),                                  //工序螺絲數
            new COMMON.devParms(209,1,0,new byte[1],"旗標"),                                  //工序旗標

            // B
            new COMMON.devParms(212,3,0,new byte[3],"mB目標值"),                                 //mB目标值
            new COMMON.devParms(215,1,0,new byte[1],"mB模式單位"),                                 //模式单位
            new COMMON.devParms(216,1,0,new byte[1],"mB上限%"),                                    //上限%
            new COMMON.devParms(217,1,0,new byte[1],"mB下限%"),                                     //下限%
            new COMMON.devParms(218,2,0,new byte[2],"目標值2"),                                  //目标值2
            new COMMON.devParms(220,1,0,new byte[1],"螺絲數"),                                  //工序螺絲數
            new COMMON.devParms(221,1,0,new byte[1],"旗標"),                                  //工序旗標

            // C
            new COMMON.devParms(224,3,0,new byte[3],"mC目標值"),                                 //mC目标值
            new COMMON.devParms(227,1,0,new byte[1],"mC模式單位"),                                 //模式单位
            new COMMON.devParms(228,1,0,new byte[1],"mC上限%"),                                    //上限%
            new COMMON.devParms(229,1,0,new byte[1],"mC下限%"),                                     //下限%
            new COMMON.devParms(230,2,0,new byte[2],"目標值2"),                                  //目标值2
            new COMMON.devParms(232,1,0,new byte[1],"螺絲數"),                                  //工序螺絲數
            new COMMON.devParms(233,1,0,new byte[1],"旗標"),                                  //工序旗標


            // D
            new COMMON.devParms(236,3,0,new byte[3],"mD目標值"),                                 //mD目标值
            new COMMON.devParms(239,1,0,new byte[1],"mD模式單位"),                                 //mD模式單位
            new COMMON.devParms(240,1,0,new byte[1],"mD上限%"),                                    //mD上限%
            new COMMON.devParms(241,1,0,new byte[1],"mD下限%"),                                     //mD下限%
            new COMMON.devParms(242,2,0,new byte[2],"目標值2"),                                  //目標值2
            new COMMON.devParms(244,1,0,new byte[1],"螺絲數"),                                  //工序螺絲數
            new COMMON.devParms(245,1,0,new byte[1],"旗標"),                                  //工序旗標

            // E
            new COMMON.devParms(248,3,0,new byte[3],"mE目標值"),                                 //mE目标值
            new COMMON.devParms(251,1,0,new byte[1],"mE模式單位"),                                 //mE模式單位
            new COMMON.devParms(252,1,0,new byte[1],"mE上限%"),                                    //mE上限%
            new COMMON.devParms(253,1,0,new byte[1],"mE下限%"),                                     //mE下限%
            new COMMON.devParms(254,2,0,new byte[2],"目標值2"),                                  //目標值2
            new COMMON.devParms(256,1,0,new byte[1],"螺絲數"),                                  //工序螺絲數
            new COMMON.devParms(257,1,0,new byte[1],"旗標"),                                  //工序旗標
            // F
            new COMMON.devParms(260,3,0,new byte[3],"mF目標值"),                                 //mF目标值
            new COMMON.devParms(263,1,0,new byte[1],"mF模式單位"),                                 //mF模式單位
            new COMMON.devParms(264,1,0,new byte[1],"mF上限%"),                                    //mF上限%
            new COMMON.devParms(265,1,0,new byte[1],"mF下限%"),                                     //mF下限%
            new COMMON.devParms(266,2,0,new byte[2],"目標值2"),                                  //目標值2
            new COMMON.devParms(268,1,0,new byte[1],"螺絲數"),                                  //工序螺絲數
            new COMMON.devParms(269,1,0,new byte[1],"旗標"),                                  //工序旗標


            // 結束
            new COMMON.devParms(0,0,0,new byte[1],"結束")
        };
 
    }
}
