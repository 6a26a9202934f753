namespace ModelAutoPlacement
{
    partial class FormParamsInput
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxBuildingName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxBuildingAddress = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxBuildingUse = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.numericUpDownTopFloor = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.numericUpDownBottomFloor = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBoxFrequency = new System.Windows.Forms.ComboBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(12, 10);
            this.label1.Text = "プロジェクト情報を入力してください";
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.Location = new System.Drawing.Point(13, 63);
            this.label2.Text = "建物名";
            this.label2.Name = "label2";
            this.label2.TabIndex = 1;
            // 
            // textBoxBuildingName
            // 
            this.textBoxBuildingName.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.textBoxBuildingName.Location = new System.Drawing.Point(150, 60);
            this.textBoxBuildingName.Size = new System.Drawing.Size(380, 22);
            this.textBoxBuildingName.Name = "textBoxBuildingName";
            this.textBoxBuildingName.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label3.Location = new System.Drawing.Point(13, 103);
            this.label3.Text = "計画地住所";
            this.label3.Name = "label3";
            this.label3.TabIndex = 3;
            // 
            // textBoxBuildingAddress
            // 
            this.textBoxBuildingAddress.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.textBoxBuildingAddress.Location = new System.Drawing.Point(150, 100);
            this.textBoxBuildingAddress.Size = new System.Drawing.Size(380, 22);
            this.textBoxBuildingAddress.Name = "textBoxBuildingAddress";
            this.textBoxBuildingAddress.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label4.Location = new System.Drawing.Point(13, 143);
            this.label4.Text = "建物用途";
            this.label4.Name = "label4";
            this.label4.TabIndex = 5;
            // 
            // textBoxBuildingUse
            // 
            this.textBoxBuildingUse.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.textBoxBuildingUse.Location = new System.Drawing.Point(150, 140);
            this.textBoxBuildingUse.Size = new System.Drawing.Size(380, 22);
            this.textBoxBuildingUse.Name = "textBoxBuildingUse";
            this.textBoxBuildingUse.TabIndex = 6;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label5.Location = new System.Drawing.Point(13, 183);
            this.label5.Text = "地上階数";
            this.label5.Name = "label5";
            this.label5.TabIndex = 7;
            // 
            // numericUpDownTopFloor
            // 
            this.numericUpDownTopFloor.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.numericUpDownTopFloor.Location = new System.Drawing.Point(150, 180);
            this.numericUpDownTopFloor.Size = new System.Drawing.Size(80, 22);
            this.numericUpDownTopFloor.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.numericUpDownTopFloor.Name = "numericUpDownTopFloor";
            this.numericUpDownTopFloor.TabIndex = 8;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label6.Location = new System.Drawing.Point(13, 223);
            this.label6.Text = "地下階数";
            this.label6.Name = "label6";
            this.label6.TabIndex = 9;
            // 
            // numericUpDownBottomFloor
            // 
            this.numericUpDownBottomFloor.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.numericUpDownBottomFloor.Location = new System.Drawing.Point(150, 220);
            this.numericUpDownBottomFloor.Size = new System.Drawing.Size(80, 22);
            this.numericUpDownBottomFloor.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.numericUpDownBottomFloor.Name = "numericUpDownBottomFloor";
            this.numericUpDownBottomFloor.TabIndex = 10;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label7.Location = new System.Drawing.Point(13, 263);
            this.label7.Text = "周波数(Hz)";
            this.label7.Name = "label7";
            this.label7.TabIndex = 11;
            // 
            // comboBoxFrequency
            // 
            this.comboBoxFrequency.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.comboBoxFrequency.Location = new System.Drawing.Point(150, 260);
            this.comboBoxFrequency.Size = new System.Drawing.Size(80, 22);
            this.comboBoxFrequency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFrequency.Name = "comboBoxFrequency";
            this.comboBoxFrequency.TabIndex = 12;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonCancel.Location = new System.Drawing.Point(346, 415);
            this.buttonCancel.Size = new System.Drawing.Size(90, 25);
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 13;
            // 
            // buttonOK
            // 
            this.buttonOK.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonOK.Location = new System.Drawing.Point(442, 415);
            this.buttonOK.Size = new System.Drawing.Size(90, 25);
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 14;
            // 
            // FormParamsInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(544, 451);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxBuildingName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxBuildingAddress);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxBuildingUse);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.numericUpDownTopFloor);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.numericUpDownBottomFloor);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.comboBoxFrequency);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.Name = "FormParamsInput";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "RevitModelAutoPlacementTool - パラメータ設定 -";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxBuildingName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxBuildingAddress;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxBuildingUse;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numericUpDownTopFloor;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown numericUpDownBottomFloor;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox comboBoxFrequency;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
    }
}
